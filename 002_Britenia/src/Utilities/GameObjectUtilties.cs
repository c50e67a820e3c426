using UnityEngine;

namespace Britenia.Utilities
{
    /// <summary>
    /// A static class that provides utility methods for GameObjects and MonoBehaviours
    /// </summary>
    internal static class GameObjectUtilties
    {
		/// <summary>
		/// Always creates a new GameObject; callers own it and must destroy it themselves.
		/// </summary>
		public static T CreateObjectWithBehaviour<T>(string name) where T : MonoBehaviour
		{
			GameObject nGO = new GameObject(name);
			return nGO.AddComponent<T>();
		}
    }
}
