/*
 * Makes a child pillar follow a lead pillar: when the lead opens or closes, the child does the
 * same, with the subscriptions paired in Awake and OnDestroy.
 */
using UnityEngine;

public class LeadPillarController : MonoBehaviour
{
    public PillarGPE _leadPillar;
    public PillarGPE _childPillar;

    void Awake()
    {
        _leadPillar.Opening += OnOpening;
        _leadPillar.Closing += OnClosing;
    }
    void OnDestroy()
    {
        _leadPillar.Opening -= OnOpening;
        _leadPillar.Closing -= OnClosing;
    }
    void OnOpening()
    {
        _childPillar.Open();
    }
    void OnClosing()
    {
        _childPillar.Close(false, false);
    }
}
