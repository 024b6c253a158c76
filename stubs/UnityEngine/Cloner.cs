// Stand-in of the Unity engine, written for this game: Instantiate's copy of an object. A
// GameObject is copied with all its children and components; the components' serialized fields
// (public or [SerializeField], of a type Unity saves) are copied, and references into the copied
// hierarchy are pointed at the copies. Other fields keep what the component's constructor gave.
// Properties that a shipped prefab set on an asset are set on the copy as well; the copy of an
// asset is an ordinary scene object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceRoot == null)
            {
                var asset = original.ShallowCopy();
                asset.name = original.name + "(Clone)";
                return asset;
            }

            var map = new Dictionary<Object, Object>();
            var root = CopyHierarchy(sourceRoot, map);
            root.name = sourceRoot.name + "(Clone)";
            root.m_ActiveSelf = false;   // nothing wakes until every field is copied
            foreach (var pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
            PrefabReader.CopyProperties(map);

            root.transform.position = sourceRoot.transform.position;
            root.transform.rotation = sourceRoot.transform.rotation;
            root.m_ActiveSelf = sourceRoot.m_ActiveSelf;
            root.RefreshHierarchy();
            return map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            copy.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.m_Components)
            {
                if (c is Transform) continue;
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                component.m_GameObject = copy;
                copy.m_Components.Add(component);
                map[c] = component;
            }
            foreach (var child in source.transform.m_Children)
            {
                CopyHierarchy(child.gameObject, map).transform.AttachForClone(copy.transform);
            }
            return copy;
        }

        static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var field in t.GetFields(flags))
                {
                    if (field.IsInitOnly || field.IsNotSerialized || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false))) continue;
                    object value;
                    if (CopyValue(field.GetValue(source), field.FieldType, map, depth, out value)) field.SetValue(target, value);
                }
        }

        /// <summary>The copy of a serialized value; false for a type that Unity does not save.</summary>
        static bool CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object mapped;
                if (value != null && map.TryGetValue((Object)value, out mapped)) copy = mapped;
                return true;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                object ignored;
                if (!CopyValue(null, elementType, map, depth + 1, out ignored)) return false;
                if (value == null) return true;
                var items = new List<object>();
                foreach (var item in (IEnumerable)value)
                {
                    object itemCopy;
                    CopyValue(item, elementType, map, depth + 1, out itemCopy);
                    items.Add(itemCopy);
                }
                IList list = type.IsArray ? (IList)Array.CreateInstance(elementType, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                    if (type.IsArray) list[i] = items[i]; else list.Add(items[i]);
                copy = list;
                return true;
            }
            if (type.IsValueType) return type.IsSerializable && !type.IsGenericType;
            if (!IsSavedClass(type) || depth > 7) return false;
            if (value != null)
            {
                var valueType = value.GetType();
                copy = valueType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(valueType, true) : FormatterServices.GetUninitializedObject(valueType);
                CopyFields(value, copy, value.GetType(), map, depth + 1);
            }
            return true;
        }

        /// <summary>A plain class of the game's marked [Serializable].</summary>
        static bool IsSavedClass(Type type)
        {
            return type.IsClass && type.IsSerializable && !type.IsGenericType && !typeof(Delegate).IsAssignableFrom(type)
                && (type.Namespace == null || !type.Namespace.StartsWith("System"));
        }
    }
}
