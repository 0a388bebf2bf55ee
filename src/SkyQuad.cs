/*
 * Puts currentColor on vertices 1 and 3 of this object's mesh and white on vertices 0 and 2, so
 * the quad blends between white and the colour. Only assigning CurrentColor rewrites the mesh, so
 * a value set in the inspector alone isn't applied.
 */
using UnityEngine;

public class SkyQuad : MonoBehaviour
{
    [SerializeField]
    private Color currentColor;

    public Color CurrentColor
    {
        get
        {
            return this.currentColor;
        }
        set
        {
            this.currentColor = value;
            SetColor();
        }
    }

    void SetColor()
    {
        // Unity requires mesh.colors to have one entry per vertex, so this expects a mesh with
        // four vertices.
        Color[] colors = new Color[4];
        colors[1] = currentColor;
        colors[3] = currentColor;

        colors[0] = Color.white;
        colors[2] = Color.white;

        this.GetComponent<MeshFilter>().mesh.colors = colors;
    }

}
