using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>What a scene file would hold: objects, widgets and the references between them.</summary>
    static class Ui
    {
        static readonly Type[] widgets = { typeof(Button), typeof(Text), typeof(Image), typeof(Slider), typeof(GameObject) };

        public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, bool active = true)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component
        {
            return Obj(name, parent, x, y).AddComponent<T>();
        }

        /// <summary>Creates a widget named after the script's field and sets the field to it.</summary>
        public static T Put<T>(MonoBehaviour script, string field, Transform parent, float x = 0, float y = 0) where T : Component
        {
            T widget = Add<T>(field, parent, x, y);
            Field(script, field).SetValue(script, widget);
            return widget;
        }

        /// <summary>A panel's script on an object that stays active; what it shows and hides is a child "UI".</summary>
        public static T Panel<T>(Transform canvas, bool shown = false) where T : MonoBehaviour
        {
            T panel = Add<T>(typeof(T).Name, canvas);
            Field(panel, "UIGameObject").SetValue(panel, Obj("UI", panel.transform, 0, 0, shown));
            return panel;
        }

        /// <summary>Gives each unset widget field of the script a new child widget named after the field.</summary>
        public static void Fill(MonoBehaviour script)
        {
            FieldInfo ui = script.GetType().GetField("UIGameObject");
            Transform under = ui == null ? script.transform : ((GameObject)ui.GetValue(script)).transform;
            int k = 0;
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (Array.IndexOf(widgets, f.FieldType) < 0 || (UnityEngine.Object)f.GetValue(script) != null)
                    continue;
                k++;
                GameObject go = Obj(f.Name, under, k * 50, 0);
                f.SetValue(script, f.FieldType == typeof(GameObject) ? go : (object)go.AddComponent(f.FieldType));
            }
        }

        public static FieldInfo Field(object script, string name)
        {
            for (Type t = script.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                    return f;
            }
            return null;
        }

        public static Sprite[] Sprites(string prefix, int count)
        {
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++)
                sprites[i] = new Sprite(prefix + i);
            return sprites;
        }
    }
}
