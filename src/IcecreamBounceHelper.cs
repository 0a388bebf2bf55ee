/*
 * Plays every child particle system once a bounce is fast enough, giving each a color from the
 * passed list and a start speed scaled by speedFactor.
 */
using UnityEngine;

public class IcecreamBounceHelper : MonoBehaviour {

    private ParticleSystem[] pariticles;
    [SerializeField]
    private float minTriggerSpeed = 1;
    [SerializeField]
    private float speedFactor = 1;

    public void ShowParticles(Color[] colors, float speed)
    {
        if (speed < minTriggerSpeed) return;

        pariticles = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pariticles.Length; i++)
        {
            Color c;
            // Systems beyond the color count reuse colors[0], e.g. three systems and two colors
            // give colors[0], colors[1], colors[0], so colors needs at least one entry.
            if (i < colors.Length)
            {
                c = colors[i];
            }
            else
            {
                c = colors[0];
            }
            pariticles[i].startColor = c;
            pariticles[i].startSpeed = speed * speedFactor;
            pariticles[i].Play();
        }
    }
}
