/*
 * Draws a two-layer bar whose widths are the x scale (clamped 0..1) of a main image and a second
 * image. AnimateGauge snaps one layer to the new value and slides the other toward it, so the gap
 * between them shows the recent change.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DoubleGauge : MonoBehaviour {

    public Image background;
    public Image second;
    public Image main;

    private float _mainGaugeValue;
    private float _secondGaugeValue;

    public float defaultValue = 1f;
    public float mainGaugeValue {
        get { return _mainGaugeValue; }
        set {
            _mainGaugeValue = Mathf.Clamp(value, 0f, 1f);
            main.rectTransform.localScale = new Vector3(_mainGaugeValue, 1f, 1f);
        }
    }
    
    public float secondGaugeValue {
        get { return _secondGaugeValue; }
        set {
            _secondGaugeValue = Mathf.Clamp(value, 0f, 1f);
            second.rectTransform.localScale = new Vector3( _secondGaugeValue, 1f, 1f );
        }
    }

    private void Start() {
        mainGaugeValue = defaultValue; 
        secondGaugeValue = defaultValue; 
    }

    /// <summary>
    /// Any running slide is cancelled first. On a drop, main snaps down while second slides down
    /// from where it is drawn; only second's field is set, so its scale stays put for the
    /// animation. On a rise, the roles swap. For example, going from 0.8 to 0.5 shows main at 0.5
    /// at once while second shrinks from 0.8 to 0.5 at speed units per second.
    /// </summary>
    public void AnimateGauge(float newValue, float speed) {
        StopAllCoroutines ();
        if (newValue < mainGaugeValue) {
            mainGaugeValue = newValue;
            _secondGaugeValue = newValue;
            StartCoroutine(MoveGaugeTo(second, newValue, speed));
        } else {
            _mainGaugeValue = newValue;
            secondGaugeValue = newValue;
            StartCoroutine(MoveGaugeTo(main, newValue, speed));
        }
    }

    static IEnumerator MoveGaugeTo (Image gauge, float newValue, float speed) {
        Vector3 goalValue = new Vector3(newValue, gauge.rectTransform.localScale.y, gauge.rectTransform.localScale.z);
        // MoveTowards lands exactly on the goal, so the exact comparison ends the loop.
        while (gauge.rectTransform.localScale.x != newValue) {
            gauge.rectTransform.localScale = Vector3.MoveTowards(gauge.rectTransform.localScale, goalValue, speed * Time.deltaTime);
            yield return Yielders.EndOfFrame;
        }
    }

    private void OnDisable() {
        StopAllCoroutines();
    }
}
