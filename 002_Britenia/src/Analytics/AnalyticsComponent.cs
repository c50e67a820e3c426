using System;
using System.Collections.Generic;
using UnityEngine;

namespace Britenia.Analytics
{
    /// <summary>
    /// Sends game state key by key to the Java interface class; each value is mapped to a
    /// Java-compatible type.
    /// </summary>
    public sealed class AnalyticsComponent
    {
        private IntPtr _submitGameStateMethodID;

        internal AnalyticsComponent()
        {

        }
        /// <summary>
        /// Gives as much context as possible to Britenia server for the current state of the game.
        /// This is a convenience method that takes in a dictionary instead of a JSON object.
        /// </summary>
        /// <param name="gameState"></param>
        public void SetGameState(Dictionary<string, object> gameState)
        {
            foreach (var kv in gameState)
            {
                HandleGameStateKV(kv);
            }
            
        }

        private void HandleGameStateKV(KeyValuePair<string,object> kv)
        {
            // A null value has no type to map, so it is skipped.
            if (kv.Value == null) return;
            Type t = kv.Value.GetType();
            if(t == typeof(string) || t == typeof(String))
            {
                BriteniaSDK.UnityInterfaceClass.CallStatic("SubmitGameState", kv.Key, kv.Value);
            }
            else if(t == typeof(float) || t == typeof(double))
            {
                // Doubles are narrowed to float, so precision beyond single is lost.
                BriteniaSDK.UnityInterfaceClass.CallStatic("SubmitGameState", kv.Key, Convert.ToSingle(kv.Value));
            }
            else if(t == typeof(bool))
            {
                BriteniaSDK.UnityInterfaceClass.CallStatic("SubmitGameState", kv.Key, kv.Value);
            }
            else if(t == typeof(byte) || t == typeof(short) || t == typeof(int) || t == typeof(sbyte) || t == typeof(ushort) || t == typeof(uint))
            {
                // Unsigned values above int.MaxValue wrap: uint 4294967295 is sent as -1. Long and
                // ulong are not in this list and go out as strings.
                BriteniaSDK.UnityInterfaceClass.CallStatic("SubmitGameState", kv.Key, unchecked((int)Convert.ToInt64(kv.Value)));
            }
            else
            {
                // Any other type, including long and decimal, is sent as its ToString text.
                BriteniaSDK.UnityInterfaceClass.CallStatic("SubmitGameState", kv.Key, kv.Value.ToString());
            }
        }


    }
}
