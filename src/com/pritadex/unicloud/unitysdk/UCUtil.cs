/*
 * Converts a string dictionary into a java.util.HashMap or a JSON string, and defines Environment
 * and LogLevel enums. Because LogLevel starts at Verbose = 1, Debug through Assert take the values
 * 2 to 6.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.pritadex.unicloud.unitysdk {
    public class UCUtil {
        public enum Environment {
            Sandbox,
            Production
        }

        public enum LogLevel {
            Verbose = 1,
            Debug,
            Info,
            Warn,
            Error,
            Assert
        }

        public static AndroidJavaObject ConvertDictionaryToJava(Dictionary<string, string> dictionary) {
            // A null dictionary yields null rather than an empty map.
            if(dictionary == null) return null;

            // The HashMap is pre-sized to the entry count. Entries whose value is null are
            // skipped, so the map can end up with fewer entries than the dictionary.
            var javaMap = new AndroidJavaObject("java.util.HashMap", dictionary.Count);
            foreach(KeyValuePair<string, string> entry in dictionary) {
                if(entry.Value != null) {
                    javaMap.Call<string>("put", entry.Key, entry.Value);
                }
            }
            return javaMap;
        }

        public static string ConvertDictionaryToJSON(Dictionary<string, string> dictionary) {
            if(dictionary == null) return null;

            // Returns null for a null dictionary, otherwise MiniJSON3's serialized form of it.
            return MiniJSON3.Json.Serialize(dictionary);
        }
    }
}
