/*
 * Plays a fresh copy of the confetti prefab at confettiPosition with a sound, replacing the
 * previous copy. It sets showing for as long as the first particle system's duration. Colors are
 * read from the ice cream for the random start color helpers.
 */
using UnityEngine;
using System.Collections.Generic;

public class Confetti : MonoBehaviour
{

    [SerializeField]
    private Transform confettiPosition;
    [SerializeField]
    private GameObject confettiPrefab;

    private bool showing = false;
    private Color[] currentColors;

    private GameObject currentConfetti;
    private List<ParticleSystem> currentConfettiList = new List<ParticleSystem>();

    void Update()
    {
        if (showing)
        {

        }
    }

    public void ShowConfetti()
    {
        LoadColors();
        PlayConfetti();

        SoundManager.PlayOneShot("confetti", "shop");

        showing = true;
        // Needs at least one ParticleSystem in the prefab, or indexing the list fails.
        Invoke("StopConfetti", currentConfettiList[0].duration);
    }

    void LoadColors()
    {
        currentColors = Icecream.Instance.GetColors();
    }

    void PlayConfetti()
    {
        // Removes the previous burst before creating the new one; the list is refilled from the
        // new copy.
        Destroy(currentConfetti);
        currentConfettiList.Clear();
        currentConfetti = Instantiate(confettiPrefab, confettiPosition.position, confettiPosition.rotation) as GameObject;
        currentConfetti.transform.parent = transform;

        foreach (ParticleSystem system in currentConfetti.GetComponentsInChildren<ParticleSystem>())
        {
            system.Play();
            currentConfettiList.Add(system);
        }
    }

    void StopConfetti()
    {
        showing = false;
    }

    Color ChooseOneColorRandomly()
    {
        return currentColors[Random.Range(0, currentColors.Length)];
    }

    void SetStartColor(Color c)
    {
        foreach (ParticleSystem system in currentConfettiList)
        {
            system.startColor = c;
        }
    }
}
