// PlistCS adapter: the game's Plist.readPlist / Plist.writeXml, handed on to the NuGet package
// plist-cil (Claunia.PropertyList), which reads and writes the property-list files. This file only
// converts between that package's objects and the Dictionary<string, object>, List<object> and
// string values that PrincessRole and PrinceRole build and read back.
using System.Collections.Generic;
using System.IO;
using Claunia.PropertyList;

namespace PlistCS
{
    public static class Plist
    {
        /// <summary>Reads the property list at path (XML or binary, as the file is).</summary>
        public static object readPlist(string path)
        {
            return FromPlist(PropertyListParser.Parse(path));
        }

        /// <summary>Writes value as an XML property list to path, replacing any file there.</summary>
        public static void writeXml(object value, string path)
        {
            PropertyListParser.SaveAsXml(ToPlist(value), new FileInfo(path));
        }

        static NSObject ToPlist(object value)
        {
            if (value is Dictionary<string, object> dictionary)
            {
                NSDictionary result = new NSDictionary();
                foreach (KeyValuePair<string, object> pair in dictionary)
                    result.Add(pair.Key, ToPlist(pair.Value));
                return result;
            }
            // The package would wrap a List<object> as a set; the roles' lists are ordered arrays.
            if (value is List<object> list)
            {
                NSArray result = new NSArray(list.Count);
                foreach (object item in list)
                    result.Add(ToPlist(item));
                return result;
            }
            return NSObject.Wrap(value);
        }

        static object FromPlist(NSObject value)
        {
            if (value is NSDictionary dictionary)
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                foreach (KeyValuePair<string, NSObject> pair in dictionary)
                    result.Add(pair.Key, FromPlist(pair.Value));
                return result;
            }
            if (value is NSArray array)
            {
                List<object> result = new List<object>();
                foreach (NSObject item in array)
                    result.Add(FromPlist(item));
                return result;
            }
            return value.ToObject();
        }
    }
}
