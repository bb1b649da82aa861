/*
 * Builds a component on a new GameObject and fills its serialized reference fields by reflection,
 * so code reading those fields finds objects in place. Create adds the component to an inactive
 * root and calls Fill, which walks the class and its bases until it reaches Unity's own assembly.
 * Make builds each value as a named child under the component's transform and fills component
 * children one level deeper. Sizes is shared static state that Fill reads for array and List
 * lengths.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds objects the way a Unity scene holds them: each serialized reference field of a
    /// component is filled with a child object named after the field, built the same way.
    /// </summary>
    public static class SceneBuilder
    {
        /// <summary>Element counts of array and List fields by "Type.field"; 2 when not set.</summary>
        public static readonly Dictionary<string, int> Sizes = new Dictionary<string, int>();

        /// <summary>
        /// Make fills a child only while depth is under 6, so component types that reference each
        /// other stop after a fixed number of levels instead of recursing without end.
        /// </summary>
        const int MaxDepth = 6;

        public static T Create<T>(string name, Transform parent = null) where T : Component
        {
            GameObject go = Child(parent, name);
            // Kept inactive while filling, so the Awake of the component and of its children runs
            // only after their fields are set.
            go.SetActive(false);
            T component = go.AddComponent<T>();
            Fill(component, 0);
            // A root waits for Activate; a child is active as soon as it is built.
            go.SetActive(parent != null);
            return component;
        }

        public static GameObject Child(Transform parent, string name)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent);
            return go;
        }

        public static T Add<T>(Transform parent, string name) where T : Component
        {
            return Child(parent, name).AddComponent<T>();
        }

        public static void Activate(GameObject root)
        {
            root.SetActive(true);
        }

        public static GameObject Prefab<T>(string path, string name) where T : Component
        {
            GameObject prefab = Create<T>(name).gameObject;
            // Registered before SetActive, so the tree's Awake runs only after the registration
            // call.
            Resources.Register(path, prefab);
            prefab.SetActive(true);
            return prefab;
        }

        static void Fill(Component component, int depth)
        {
            // Unity serializes the public and [SerializeField] fields of each class above its own.
            for (Type t = component.GetType(); t.Assembly != typeof(Component).Assembly; t = t.BaseType)
            {
                // DeclaredOnly visits each field once, at the class that declares it, so t.Name in
                // the Sizes key is that declaring class.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
                    Type element = ft.IsArray ? ft.GetElementType() : list ? ft.GetGenericArguments()[0] : ft;
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Fillable(element))
                        continue;
                    if (element == ft)
                    {
                        f.SetValue(component, Make(ft, f.Name, component.transform, depth));
                        continue;
                    }
                    int n;
                    // The key is class and field, e.g. "UIGame4PlayerPoker.mHandCards"; with no
                    // entry the field gets 2 elements, mHandCards_0 and mHandCards_1.
                    if (!Sizes.TryGetValue(t.Name + "." + f.Name, out n))
                        n = 2;
                    Array items = Array.CreateInstance(element, n);
                    for (int i = 0; i < n; i++)
                        items.SetValue(Make(element, f.Name + "_" + i, component.transform, depth), i);
                    // A List field is built through its IEnumerable constructor from the typed
                    // array.
                    f.SetValue(component, list ? Activator.CreateInstance(ft, items) : items);
                }
            }
        }

        static bool Fillable(Type t)
        {
            return t == typeof(GameObject) || t == typeof(Sprite) || t == typeof(AudioClip)
                || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
        }

        static object Make(Type t, string name, Transform parent, int depth)
        {
            if (t == typeof(Sprite))
                return new Sprite { name = name };
            if (t == typeof(AudioClip))
                return new AudioClip { name = name };
            GameObject child = Child(parent, name);
            // GameObject fields get the child itself and Transform fields its existing transform,
            // since no component is added for them.
            if (t == typeof(GameObject) || typeof(Transform).IsAssignableFrom(t))
                return t == typeof(GameObject) ? (object)child : child.transform;
            Component component = child.AddComponent(t);
            if (depth < MaxDepth)
                Fill(component, depth + 1);
            return component;
        }
    }
}
