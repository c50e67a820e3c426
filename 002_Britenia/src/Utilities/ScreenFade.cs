/*
 * Draws a full-screen quad in a chosen colour over a camera's image and animates its alpha to fade
 * the view in or out. A material built from a shader in Resources is drawn after the camera
 * renders. The fade coroutines update the material colour and lastAlpha each frame, and
 * OnPostRender skips drawing when lastAlpha is zero or below. Static helpers attach the component
 * to a camera or remove it. Each finished event is invoked once and then cleared.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Britenia.Utilities
{
    public class ScreenFade : MonoBehaviour
    {

        public float fadeTime = 1f;
        public Color fadeColor = new Color(0, 0, 0, 1.0f);
        public bool FadeOnLevelLoad = false;

        private Material fadeMaterial = null;
        private bool isFading = false;
        /// <summary>
        /// Set to 0 after a fade-in, so nothing is drawn; set to 1 after a fade-out, so the screen
        /// stays covered.
        /// </summary>
        private float lastAlpha = 0f;

        public event System.Action OnFadeInFinished;
        public event System.Action OnFadeOutFinished;

        void Awake()
        {
            Shader shader = Resources.Load("Britenia/FullscreenFade") as Shader;
            fadeMaterial = new Material(shader);
        }

        void OnEnable()
        {
            if (FadeOnLevelLoad)
                StartCoroutine(FadeInProcedure());
        }

        void OnLevelWasLoaded(int level)
        {
            if (FadeOnLevelLoad)
                StartCoroutine(FadeInProcedure());
        }

        void OnDestroy()
        {
            if (fadeMaterial != null)
                Destroy(fadeMaterial);
        }

        public void FadeIn()
        {
            // Requests made while a fade runs are ignored, but OnEnable and OnLevelWasLoaded start
            // fade-ins without this check.
            if (isFading) { return; }
            StartCoroutine(FadeInProcedure());
        }

        public void FadeOut()
        {
            if (isFading) { return; }
            StartCoroutine(FadeOutProcedure());
        }

        IEnumerator FadeInProcedure()
        {
            float elapsedTime = 0.0f;
            Color currentColor = this.fadeColor;
            fadeMaterial.color = currentColor;
            // The fade-in always starts fully opaque, whatever alpha fadeColor holds.
            currentColor.a = 1.0f;
            fadeMaterial.color = currentColor;
            isFading = true;
            while (elapsedTime < fadeTime)
            {
                // Waiting for the end of each frame means alpha advances at most once per frame.
                yield return new WaitForEndOfFrame();
                elapsedTime += Time.deltaTime;
                // For example, with fadeTime 2 and elapsedTime 0.5 the alpha is 1 - 0.25 = 0.75;
                // the clamp holds the final step at 0 when time overshoots.
                currentColor.a = 1.0f - Mathf.Clamp01(elapsedTime / fadeTime);
                lastAlpha = currentColor.a;
                fadeMaterial.color = currentColor;
            }
            isFading = false;
            lastAlpha = 0f;
            if (OnFadeInFinished != null)
            {
                OnFadeInFinished();
                // Handlers are dropped after one call, so callers must subscribe again for each
                // fade.
                OnFadeInFinished = null;
            }
        }

        IEnumerator FadeOutProcedure()
        {
            float elapsedTime = 0.0f;
            Color currentColor = this.fadeColor;
            fadeMaterial.color = currentColor;
            currentColor.a = 0.0f;
            fadeMaterial.color = currentColor;
            isFading = true;
            while (elapsedTime < fadeTime)
            {
                yield return new WaitForEndOfFrame();
                elapsedTime += Time.deltaTime;
                currentColor.a = Mathf.Clamp01(elapsedTime / fadeTime);
                lastAlpha = currentColor.a;
                fadeMaterial.color = currentColor;
            }
            isFading = false;
            lastAlpha = 1f;
            if (OnFadeOutFinished != null)
            {
                OnFadeOutFinished();
                OnFadeOutFinished = null;
            }
        }

        void OnPostRender()
        {
            if (lastAlpha <= 0f)
                return;
            // LoadOrtho maps 0 to 1 onto the whole viewport, so the four vertices cover the screen
            // in the material's current colour.
            fadeMaterial.SetPass(0);
            GL.PushMatrix();
            GL.LoadOrtho();
            GL.Begin(GL.QUADS);
            GL.Vertex3(0f, 0f, 0f);
            GL.Vertex3(0f, 1f, 0f);
            GL.Vertex3(1f, 1f, 0f);
            GL.Vertex3(1f, 0f, 0f);
            GL.End();
            GL.PopMatrix();
        }

        public static ScreenFade GetCameraFadeObjects(Camera camera)
        {
            // Returns the existing component or adds one, so repeated calls share a single
            // instance per camera.
            ScreenFade cameraFadeObjects = camera.GetComponent<ScreenFade>();
            if (cameraFadeObjects == null)
            {
                cameraFadeObjects = camera.gameObject.AddComponent<ScreenFade>();
            }
            return cameraFadeObjects;
        }

        public static void ClearFades(Camera camera)
        {
            ScreenFade cameraFadeObjects = camera.GetComponent<ScreenFade>();
            if (cameraFadeObjects != null)
            {
                // OnDestroy also releases the fade material.
                Destroy(cameraFadeObjects);
            }
        }

    }
}
