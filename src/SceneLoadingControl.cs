/*
 * Loads a scene asynchronously in a coroutine. While the splash screen is shown and progress
 * updates are on, it pushes load progress into the splash progress bar each frame, then once more
 * when loading is done.
 */
using UnityEngine;
using System.Collections;

public class SceneLoadingControl : MonoSingletonNoCreate<SceneLoadingControl> {

    public void LoadSceneAsync(string sceneName, bool updateProgressBar = true) {
        StartCoroutine(LoadSceneAsyncRoutine(sceneName,updateProgressBar));
    }

    private IEnumerator LoadSceneAsyncRoutine(string sceneName, bool updateProgressBar) {
        
        Handheld.ClearShaderCache();
        AsyncOperation async = Application.LoadLevelAsync(sceneName);

        while (!async.isDone)
        {
            if (MonoSingletonNoCreate<SplashScreen>.instance.IsShown() && updateProgressBar) {
                updateProgress(async.progress);
            }
            // Yielding a float only waits one frame; the value itself is not used.
            yield return async.progress;
        }

        // This last update runs even if the splash is hidden or progress updates were turned off.
        updateProgress(async.progress);
    }

    private void updateProgress(float percentage) {
        MonoSingletonNoCreate<SplashScreen>.instance.SetProgressBar(percentage);
    }
}
