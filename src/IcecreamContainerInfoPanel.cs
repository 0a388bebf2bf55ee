/*
 * Hides a plus marker on Awake and shows it once a container reports zero balls; it also plays the
 * hint particles when asked.
 */
using UnityEngine;

public class IcecreamContainerInfoPanel : MonoBehaviour {

    [SerializeField]
    private Renderer plusRenderer;
    [SerializeField]
    private ParticleSystem hint;

    void Awake()
    {
        if (plusRenderer != null)
        {
            plusRenderer.enabled = false;
        }
    }

    public void ShowAmount(int amount)
    {
        if (plusRenderer != null && amount == 0)
        {
            plusRenderer.enabled = true;
        }
    }

    public void ShowHint()
    {
        hint.Play();
    }
}
