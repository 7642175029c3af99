/*
 * Shows the average frame rate over each updateInterval as text, coloured red below 10, yellow
 * below 30 and green otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPSCounter : UnitySingleton<FPSCounter> {

    public float updateInterval = 0.5f;

    private float accum = 0f; 
    private int frames = 0; 
    private float timeleft; 
    private Text _text;

    public override void Init() {
        base.Init();
        _text = GetComponent<Text>();
        if (!Helper.IsGameInMainMenu()) {
            _text.enabled = UnitySingleton<DebugManager>.Instance.enabled;
        }
    }

    private void OnEnable () {
        _text.enabled = true;
    }

    private void OnDisable() {
        _text.enabled = false;
    }

    void Update() {
        timeleft -= Time.deltaTime;
        // Each frame adds timeScale / deltaTime, and the average is taken when the interval runs
        // out. For example, three frames of 0.02 s at scale 1 give 50.00 FPS. A time scale of 0
        // shows 0. timeleft starts at 0, so the first frame updates the text immediately.
        accum += TimeManager.timeScale/Time.deltaTime;
        ++frames;  
        if( timeleft <= 0.0 ) { 
            float fps = accum/frames; 
            string format = string.Format("{0:F2} FPS",fps); 
            _text.text = format; 

            if(fps < 10) _text.color = Color.red; 
            else if(fps < 30) _text.color = Color.yellow; 
            else _text.color = Color.green; 
            timeleft = updateInterval; 
            accum = 0.0f; 
            frames = 0; 
        } 
    }
}
