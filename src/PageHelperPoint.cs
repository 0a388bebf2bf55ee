/*
 * Shows one page-indicator dot: Initlalize picks the shop or kitchen material by paginator type
 * and starts the blend at 0, then SetBlend drives the material's _Blend float.
 */
using UnityEngine;

public class PageHelperPoint : MonoBehaviour
{
    [SerializeField]
    private Material shopMaterial;
    [SerializeField]
    private Material kitchenMaterial;

    private Renderer renderer;

    public void Initlalize(PaginaterType type)
    {
        // This child renderer is cached here and must be set before SetType or SetBlend run.
        renderer = GetComponentInChildren<Renderer>();
        SetType(type);
        SetBlend(0);
    }

    private void SetType(PaginaterType type)
    {
        // Any type other than Shop, None included, gets the kitchen material.
        if (type == PaginaterType.Shop)
        {
            renderer.material = shopMaterial;
        }
        else
        {
            renderer.material = kitchenMaterial;
        }
    }

    public void SetBlend(float blend)
    {
        renderer.material.SetFloat("_Blend",blend);
    }
} 
