/*
 * Call DicAll once to index every component under a root, inactive ones included; SetField then
 * looks up one key at a time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    /// <summary>
    /// Finds a screen's widgets by the "&lt;objectName&gt;_&lt;TypeName&gt;" names of its fields
    /// ("_T" for Transform).
    /// </summary>
    public static class InstaFinderUtils
    {
        public static void DicAll(GameObject root, out Dictionary<string, Component> objs)
        {
            objs = new Dictionary<string, Component>();
            Component[] components = root.GetComponentsInChildren<Component>(true);
            for (int i = 0; i < components.Length; i++)
            {
                Component component = components[i];
                // Example: a child "Title" with a UILabel gives the keys "Title_T" and
                // "Title_UILabel".
                string typeName = component is Transform ? "T" : component.GetType().Name;
                string key = component.gameObject.name + "_" + typeName;
                // When names repeat, the first component in GetComponentsInChildren order keeps
                // the key.
                if (!objs.ContainsKey(key))
                {
                    objs.Add(key, component);
                }
            }
        }

        public static T SetField<T>(string rootName, string fieldName, Dictionary<string, Component> objs) where T : Component
        {
            Component component;
            if (objs.TryGetValue(fieldName, out component))
            {
                // A component of another type gives null through as, with nothing logged.
                return component as T;
            }

            Debug.Log(rootName + ": nothing found for " + fieldName);
            return null;
        }
    }
}
