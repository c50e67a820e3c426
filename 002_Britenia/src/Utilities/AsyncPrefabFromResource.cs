/*
 * Loads a prefab asynchronously from a Resources folder and instantiates it, with each request
 * running on its own temporary GameObject. The shorter overloads pass through to the four-argument
 * form. That form creates a host named PrefabLoader and starts a coroutine on it. The coroutine
 * waits for the load, instantiates the asset at the given position and rotation, hands the
 * instance to the optional callback, and then destroys the host.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Britenia.Utilities
{
    public class AsyncPrefabFromResource : MonoBehaviour
    {
        public static void Instantiate(string prefabName)
        {
            Instantiate(prefabName, Vector3.zero, Quaternion.identity, null);
        }

        public static void Instantiate(string prefabName, Vector3 position, Quaternion rotation)
        {
            Instantiate(prefabName, position, rotation, null);
        }

        public static void Instantiate(string prefabName, Vector3 position, Quaternion rotation, Action<GameObject> onReadyCallback)
        {
            AsyncPrefabFromResource loader = GameObjectUtilties.CreateObjectWithBehaviour<AsyncPrefabFromResource>("PrefabLoader");
            loader.StartCoroutine(loader.AsyncInstantiate(prefabName, position, rotation, onReadyCallback));
        }

        private IEnumerator AsyncInstantiate(string prefabName, Vector3 position, Quaternion rotation, Action<GameObject> onReadyCallback)
        {
            Debug.Log("Starting load");
            ResourceRequest resourceRequest = Resources.LoadAsync(prefabName);
            yield return resourceRequest;
            Debug.Log("resource ready");
            // A missing asset, or one that is not a GameObject, gives null, and the callback then
            // receives null.
            GameObject instance = resourceRequest.asset == null ? null : UnityEngine.Object.Instantiate(resourceRequest.asset, position, rotation) as GameObject;
            if (onReadyCallback != null) {
                onReadyCallback(instance);
            }
            // Only the temporary host is removed; the instantiated prefab is a separate object and
            // stays in the scene.
            Destroy(this.gameObject);
        }
    }
}
