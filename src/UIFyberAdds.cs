/*
 * Holds a reference to an SDK component, two input fields and an on-screen log Text. Awake clears
 * the log and writes a "Log:" header. addToLog sends each message to the Unity console and appends
 * it to the Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFyberAdds : MonoBehaviour
{
    public SponsorPaySDK sponsorPaySDK;
    public InputField textAppId;
    public InputField textSecurityKey;
    public Text log;

    // Use this for initialization
    void Awake()
    {
        log.text = string.Empty;
        addToLog("Log:");
    }

    void Start()
    {

    }
	
	// Update is called once per frame
    void Update()
    {
		
	}

    public void addToLog(string message)
    {
        Debug.Log(message);
        // Each message gets its own line, and earlier text is kept.
        log.text += message + "\n";
    }

}
