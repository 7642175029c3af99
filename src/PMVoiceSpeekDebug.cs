/// <summary>
/// Work-in-progress Voice line: a localisation id shown as a subtitle after a delay.
/// </summary>
public class PMVoiceSpeekDebug
{
    [System.Serializable]
    public class DialogInfo
    {
        public string _dialogID;
        public float _delayBefore;
        public float _stay;
    }
}
