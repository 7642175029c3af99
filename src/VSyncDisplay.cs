/*
 * Shows the current vSync setting each frame: a count of 0 reads VSync OFF, and a count of 2 reads
 * VSyncCount 2.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VSyncDisplay : MonoBehaviour
{
    private Text _text;

    private void Awake()
    {
        _text = GetComponent<Text>();
    }

    private void Update()
    {
        if (QualitySettings.vSyncCount == 0)
        {
            _text.text = "VSync OFF";
        }
        else
        {
            _text.text = "VSyncCount " + QualitySettings.vSyncCount;
        }
    }
}
