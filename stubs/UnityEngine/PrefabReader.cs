// Stand-in of the Unity engine, written for this game: reads a shipped prefab, in this project's
// text form (see README.md), into a hierarchy of asset objects that lie outside the scene:
//   Name [inactive]: Component { member = value; ... }, Component, ...
// one object a line, two spaces of indentation a level, the first object the root. Members are
// public or [SerializeField] fields or public settable properties; values are numbers, true/false,
// enum names, strings, 2 to 4 numbers for a vector, colour or quaternion, comma-separated items
// for an array or list, @Path/To/Child (@ alone: the root) for an object of the prefab,
// @Path Component.Method for an EventDelegate calling that method of that component of the
// prefab, and for a material its name, then the Resources path of its texture if it has one. A
// fault throws with the file and line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Read turns each line that is not blank and does not start with # into a GameObject through
    /// ReadObject. It keeps parents as a stack of the last object at each depth, so a line at level
    /// n hangs under the latest line at level n−1, and deeper entries are dropped from the stack.
    /// ReadObject takes each object out of EngineLoop.s_GameObjects and marks it as an asset. For
    /// each listed component it reuses go.transform, or an existing component of that type not
    /// listed yet, before calling AddComponent. SetMember prefers a field found up the base types
    /// (public or [SerializeField]) over a public settable, non-indexed property. It records
    /// property values in s_Properties for CopyProperties, which swaps any Object value for its
    /// copy in the map. Values holding @ wait in links until every line is read and the root
    /// exists, and where keeps their errors tied to their line.
    /// </summary>
    internal static class PrefabReader
    {
        /// <summary>Properties set on asset components; Instantiate sets them on the copies too.</summary>
        internal static readonly Dictionary<Component, List<KeyValuePair<PropertyInfo, object>>> s_Properties =
            new Dictionary<Component, List<KeyValuePair<PropertyInfo, object>>>();

        internal static GameObject Read(string file)
        {
            var lines = File.ReadAllLines(file);
            var parents = new List<GameObject>();
            var links = new List<Action<GameObject>>();
            GameObject root = null;
            for (int i = 0; i < lines.Length; i++)
            {
                var line = lines[i].TrimEnd();
                var text = line.TrimStart(' ');
                if (text.Length == 0 || text.StartsWith("#")) continue;
                int at = i + 1;
                Action<Action> where = act =>
                {
                    try { act(); }
                    catch (Exception e) { throw new FormatException(file + "(" + at + "): " + e.Message, e); }
                };
                where(() =>
                {
                    int indent = line.Length - text.Length, level = indent / 2;
                    if (indent % 2 != 0 || (root == null ? level != 0 : level < 1 || level > parents.Count))
                        throw new FormatException("indentation does not put the object under a parent");
                    var go = ReadObject(text, links, where);
                    if (root == null) root = go;
                    else go.transform.AttachForClone(parents[level - 1].transform);
                    parents.RemoveRange(level, parents.Count - level);
                    parents.Add(go);
                });
            }
            if (root == null) throw new FormatException(file + ": no object");
            foreach (var link in links) link(root);
            return root;
        }

        static GameObject ReadObject(string text, List<Action<GameObject>> links, Action<Action> where)
        {
            int colon = text.IndexOf(':');
            var head = colon < 0 ? text : text.Substring(0, colon);
            var go = new GameObject();
            EngineLoop.s_GameObjects.Remove(go);
            go.m_Asset = true;
            int bracket = head.IndexOf('[');
            go.name = (bracket < 0 ? head : head.Substring(0, bracket)).Trim();
            if (bracket >= 0)
            {
                var flag = head.Substring(bracket).Trim();
                if (flag != "[inactive]") throw new FormatException("unknown flag '" + flag + "'");
                go.m_ActiveSelf = false;
            }
            if (colon < 0) return go;

            var listed = new HashSet<Component>();
            foreach (var item in Split(text.Substring(colon + 1), ','))
            {
                int brace = item.IndexOf('{');
                var typeName = (brace < 0 ? item : item.Substring(0, brace)).Trim();
                var type = FindType(typeName);
                var component = type == typeof(Transform) ? go.transform
                    : go.m_Components.FirstOrDefault(c => c.GetType() == type && !listed.Contains(c)) ?? go.AddComponent(type);
                listed.Add(component);
                if (brace < 0) continue;
                if (!item.EndsWith("}")) throw new FormatException("members of " + typeName + " lack their '}'");
                foreach (var member in Split(item.Substring(brace + 1, item.Length - brace - 2), ';'))
                {
                    int eq = member.IndexOf('=');
                    if (eq < 0) throw new FormatException("'" + member + "' is not 'member = value'");
                    SetMember(component, member.Substring(0, eq).Trim(), member.Substring(eq + 1).Trim(), links, where);
                }
            }
            return go;
        }

        static void SetMember(Component component, string name, string value, List<Action<GameObject>> links, Action<Action> where)
        {
            Type type;
            Action<object> set;
            FieldInfo field = null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = component.GetType(); t != null && field == null; t = t.BaseType)
            {
                field = t.GetField(name, flags);
                if (field != null && !field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) field = null;
            }
            if (field != null)
            {
                type = field.FieldType;
                set = v => field.SetValue(component, v);
            }
            else
            {
                var property = component.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(p => p.Name == name && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0);
                if (property == null) throw new FormatException(component.GetType().Name + " has no member '" + name + "'");
                type = property.PropertyType;
                set = v =>
                {
                    property.SetValue(component, v);
                    List<KeyValuePair<PropertyInfo, object>> list;
                    if (!s_Properties.TryGetValue(component, out list)) s_Properties[component] = list = new List<KeyValuePair<PropertyInfo, object>>();
                    list.Add(new KeyValuePair<PropertyInfo, object>(property, v));
                };
            }
            if (!value.Contains("@")) set(Parse(value, type, null));
            else links.Add(root => where(() => set(Parse(value, type, root))));
        }

        /// <summary>The value of a member's type; references (@path) only once the root is known.</summary>
        static object Parse(string text, Type type, GameObject root)
        {
            try
            {
                if (type == typeof(string)) return text;
                if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    var items = Split(text, ',').Select(s => Parse(s, elementType, root)).ToList();
                    IList list = type.IsArray ? (IList)Array.CreateInstance(elementType, items.Count) : (IList)Activator.CreateInstance(type);
                    for (int i = 0; i < items.Count; i++)
                        if (type.IsArray) list[i] = items[i]; else list.Add(items[i]);
                    return list;
                }
                if (text.StartsWith("@") && typeof(Object).IsAssignableFrom(type)) return Reference(root, text.Substring(1), type);
                if (type == typeof(Material)) return ReadMaterial(text);
                if (text.StartsWith("@") && text.Contains(" ") && type.IsClass)
                {
                    // "@Path Component.Method": built from that component of the prefab and the method's
                    // name, as a button's onClick EventDelegate is.
                    int space = text.IndexOf(' '), dot = text.LastIndexOf('.');
                    var target = Reference(root, text.Substring(1, space - 1), FindType(text.Substring(space + 1, dot - space - 1)));
                    return Activator.CreateInstance(type, target, text.Substring(dot + 1));
                }
                if (type.IsEnum) return Enum.Parse(type, text);
                if (type == typeof(bool)) return bool.Parse(text);
                if (type.IsPrimitive) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                var numbers = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                var constructor = type.IsValueType ? type.GetConstructors().FirstOrDefault(c =>
                    c.GetParameters().Length == numbers.Length && c.GetParameters().All(p => p.ParameterType == typeof(float))) : null;
                if (constructor != null)
                    return constructor.Invoke(numbers.Select(n => (object)float.Parse(n, CultureInfo.InvariantCulture)).ToArray());
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
            {
                throw new FormatException("bad value '" + text + "' for a " + type.Name + ": " + e.Message, e);
            }
            throw new FormatException("bad value '" + text + "' for a " + type.Name);
        }

        /// <summary>A blank material of that name; a texture's Resources path after the name is its _MainTex.</summary>
        internal static Material ReadMaterial(string text)
        {
            var words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var material = new Material((Shader)null) { name = words[0] };
            if (words.Length > 1)
            {
                var texture = Resources.Load<Texture2D>(words[1]);
                if (texture == null) throw new FormatException("no texture at " + words[1]);
                material.mainTexture = texture;
            }
            return material;
        }

        static Object Reference(GameObject root, string path, Type type)
        {
            var target = path.Length == 0 ? root.transform : root.transform.Find(path);
            if (target == null) throw new FormatException("no object at @" + path);
            if (type.IsAssignableFrom(typeof(GameObject))) return target.gameObject;
            var component = target.gameObject.GetComponent(type);
            if (component == null) throw new FormatException("@" + path + " has no " + type.Name);
            return component;
        }

        static Type FindType(string name)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var type = assembly.GetType(name) ?? assembly.GetType("UnityEngine." + name);
                if (type != null && typeof(Component).IsAssignableFrom(type)) return type;
            }
            throw new FormatException("unknown component type '" + name + "'");
        }

        /// <summary>Splits at the separator where it is outside braces; empty parts are dropped.</summary>
        static List<string> Split(string text, char separator)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= text.Length; i++)
            {
                char c = i < text.Length ? text[i] : separator;
                if (c == '{') depth++;
                else if (c == '}') depth--;
                else if (depth == 0 && c == separator)
                {
                    var part = text.Substring(start, i - start).Trim();
                    if (part.Length > 0) parts.Add(part);
                    start = i + 1;
                }
            }
            return parts;
        }

        /// <summary>Sets on the copies the properties that the prefab set on the asset's components.</summary>
        internal static void CopyProperties(Dictionary<Object, Object> map)
        {
            foreach (var pair in map)
            {
                List<KeyValuePair<PropertyInfo, object>> list;
                var source = pair.Key as Component;
                if (source == null || !s_Properties.TryGetValue(source, out list)) continue;
                foreach (var property in list)
                {
                    var value = property.Value;
                    Object copy;
                    if (value is Object && map.TryGetValue((Object)value, out copy)) value = copy;
                    property.Key.SetValue(pair.Value, value);
                }
            }
        }
    }
}
