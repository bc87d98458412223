/*
 * Base for the per-scene controllers. On Start each controller works out its scene from its
 * concrete type, registers itself with SceneControl, and records the first scene to start as the
 * launch scene. InitScene marks the scene InitStarted and runs InitSingleton on each listed
 * singleton; subclasses mark InitFinished themselves. The LoadDependencies coroutine takes
 * dependencies one at a time: it loads each, starts its init, and waits frame by frame until it
 * reports InitFinished before calling OnDependenciesLoaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseSceneControl : MonoBehaviour
{
	
	protected TTScene _scene;
	protected TTScene[] _dependencies;
    public List<MonoSingletonNoCreateMB> monoSingletonInitList;

    protected virtual void Start() {
        _scene = SceneControl.GetTTScene(GetType());
        SceneControl.LinkSceneControl(_scene, this);

        // Only the first controller to start sees Invalid here, so launchScene keeps the scene the
        // app actually started in.
        if (SceneControl.launchScene == TTScene.Invalid) {
            SceneControl.launchScene = _scene;
        }
    }

	public virtual void InitScene() {
		SceneControl.SetSceneState(_scene, TTSceneState.InitStarted);

        for (int i = 0; i < monoSingletonInitList.Count; i++) {
            // Null entries are skipped, so empty slots in the inspector list are allowed.
            if (monoSingletonInitList[i] != null) {
                DLogWarning("Initing singleton: " + (monoSingletonInitList[i]).GetType().ToString());
                monoSingletonInitList[i].InitSingleton();
            }
        }
    }
	
	public virtual void DeInitScene() {
		DLogWarning("***@!#*@!#*@!*#! DeInitScene  " + _scene);
	}

    protected virtual void OnDependenciesLoaded() {
    
    }

    protected IEnumerator LoadDependencies() {
        if (_dependencies != null && _dependencies.Length > 0) {
            int i = 0;
            // i only advances once the current dependency reports InitFinished, so the same scene
            // is checked again each frame; the state checks keep load and init from being
            // repeated. Invalid entries advance without waiting a frame.
            while (i < _dependencies.Length) {
                TTScene scene = _dependencies[i];
                if (scene != TTScene.Invalid) {
                    if (!SceneControl.HasSceneLoaded(scene)) {
                        SceneControl.LoadScene(scene);
                    }
                    if (!SceneControl.HasSceneInitStarted(scene)) {
                        if (SceneControl.GetSceneControl(scene) != null) {
                            SceneControl.GetSceneControl(scene).InitScene();
                        }
                    }
                    if (SceneControl.HasSceneInitFinished(scene)) {
                        i++;
                    }
                } else {
                    i++;
                    continue;
                }
                yield return new WaitForEndOfFrame();
            }
        }
        // Also reached when there are no dependencies, so subclasses always get this callback once
        // the coroutine runs.
        OnDependenciesLoaded();
    }

    private void OnDestroy()
    {
        // SceneControl resets state only for MainMenu and Main, so only those scenes count as
        // unloaded afterwards.
        SceneControl.SetSceneAsDestroyed(_scene);
    }
}
