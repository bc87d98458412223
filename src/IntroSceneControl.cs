/*
 * Plays the intro sequence one second after the scene starts. When the sequence stops playing, or
 * on any touch or click, it loads Control and sets HasSeenIntro so the init scene skips the intro
 * next time.
 */
using UnityEngine;

public class IntroSceneControl : BaseSceneControl
{
    public USSequencer sequenceIntro;
    public Camera cameraSkip;

    private bool _introStarted = false;
    private float _currentTime = 0.0f;

    protected override void Start()
    {
        base.Start();

        InitScene();
    }

    public override void InitScene()
    {
        base.InitScene();

        SceneControl.SetSceneState(_scene, TTSceneState.InitFinished);
    }

    private void Update()
    {
        if (!_introStarted)
        {
            _currentTime += Time.deltaTime;
            // With no sequence assigned the intro never starts, so the branch below that reads
            // sequenceIntro is never reached.
            if (_currentTime >= 1.0f && sequenceIntro != null)
            {
                sequenceIntro.Play();
                _introStarted = true;
            }
        }
        else
        {
            if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
            {
                Debug.Log("Skip Intro");
                LoadControlScene();
            }

            if (!sequenceIntro.IsPlaying)
            {
                LoadControlScene();
            }
        }
    }

    private void LoadControlScene()
    {
        if (!PlayerPrefs.HasKey("HasSeenIntro"))
        {
            PlayerPrefs.SetInt("HasSeenIntro", 1);
        }        

        // Forced non-additive, so Control replaces the intro scene instead of being added to it.
        SceneControl.LoadScene(TTScene.Control, true, false);
    }
}
