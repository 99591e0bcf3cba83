/*
 * Reads and writes typed values on Windows registry keys as extension methods, and maps each .NET
 * type to a registry value kind: bool and int to DWORD, long and DateTime ticks to QWORD, float
 * and string to a string value, string arrays to a multi-string value and byte arrays to binary.
 * Writers delete the value when given null, and the nullable readers return null when the value is
 * absent. Other objects are stored as BinaryFormatter bytes or as XML text. The generic reader
 * picks the decoder from the stored value's runtime type and limits binary decoding to the
 * requested type's graph through a nested binder. A small helper also forwards a callback to a
 * synchronization context with no state.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace System
{
    public static class FSLib_Win32Extract
    {
        /// <summary>
        /// 指定キーと名前の値を読み込み、boolに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static bool ReadValue(this RegistryKey key, string valueName, bool defaultValue)
        {
            // The default is turned into 1 or 0 so it has the same boxed int shape as a stored
            // DWORD. The stored value must be a DWORD or absent, because any other kind makes the
            // int cast throw.
            int v = (int)key.GetValue(valueName, defaultValue ? 1 : 0);
            // Any non-zero number counts as true, so a stored 2 or -1 reads back as true.
            return v == 0 ? false : true;
        }
        /// <summary>
        /// 指定キーと名前の値を読み込み、boolに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueName"></param>
        /// <returns></returns>
        public static bool? ReadBool(this RegistryKey key, string valueName)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (valueName == null)
            {
                throw new ArgumentNullException("valueName");
            }

            // GetValue without a default returns null for a missing name, which lets the method
            // report an unset value as null instead of false.
            object v = key.GetValue(valueName);
            if (v == null)
            {
                return null;
            }

            // Expects a DWORD, as written by WriteValue(bool?), and maps any non-zero value to
            // true.
            return (int)v == 0 ? false : true;
        }

        /// <summary>
        /// 指定キーと名前の値を読み込み、intに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueName"></param>
        /// <returns></returns>
        public static int? ReadInt32(this RegistryKey key, string valueName)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (valueName == null)
            {
                throw new ArgumentNullException("valueName");
            }
            object v = key.GetValue(valueName);
            if (v == null)
            {
                return null;
            }

            // The unboxing cast needs a DWORD. A QWORD comes back as a boxed long and a string
            // value as a string, and either one makes this cast throw.
            return (int)v;
        }


        /// <summary>
        /// 指定キーと名前の値を読み込み、longに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueName"></param>
        /// <returns></returns>
        public static long? ReadInt64(this RegistryKey key, string valueName)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (valueName == null)
            {
                throw new ArgumentNullException("valueName");
            }
            object v = key.GetValue(valueName);
            if (v == null)
            {
                return null;
            }

            // Pairs with WriteValue(long?), which stores a QWORD, the kind the registry API
            // returns as a boxed long.
            return (long)v;
        }
        /// <summary>
        /// 指定キーと名前の値を読み込み、floatに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueName"></param>
        /// <returns></returns>
        public static float? ReadSingle(this RegistryKey key, string valueName)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (valueName == null)
            {
                throw new ArgumentNullException("valueName");
            }
            object v = key.GetValue(valueName);
            if (v == null)
            {
                return null;
            }

            // Parsing the text form accepts both a string value written by WriteValue(float?) and
            // a DWORD, whose ToString gives its digits. For example, a stored "1.5" gives 1.5f and
            // a DWORD 3 gives 3f. Parse uses the current culture and throws on text it cannot
            // read.
            return float.Parse(v.ToString());
        }
        /// <summary>
        /// 指定キーと名前の値を読み込み、doubleに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueName"></param>
        /// <returns></returns>
        public static double? ReadDouble(this RegistryKey key, string valueName)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (valueName == null)
            {
                throw new ArgumentNullException("valueName");
            }
            object v = key.GetValue(valueName);
            if (v == null)
            {
                return null;
            }

            // Takes the same text route as ReadSingle, so any value whose ToString is a number in
            // the current culture parses, and anything else throws FormatException.
            return double.Parse(v.ToString());
        }
        /// <summary>
        /// 指定キーと名前の値を読み込み、decimalに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueName"></param>
        /// <returns></returns>
        public static decimal? ReadDecimal(this RegistryKey key, string valueName)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (valueName == null)
            {
                throw new ArgumentNullException("valueName");
            }
            object v = key.GetValue(valueName);
            if (v == null)
            {
                return null;
            }

            // decimal.Parse of the text form keeps the digits of a string such as "0.1" exactly,
            // which the binary floating types cannot.
            return decimal.Parse(v.ToString());
        }
        /// <summary>
        /// 指定キーと名前の値を読み込み、stringに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueName"></param>
        /// <returns></returns>
        public static string ReadString(this RegistryKey key, string valueName)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (valueName == null)
            {
                throw new ArgumentNullException("valueName");
            }

            object v = key.GetValue(valueName);
            if (v == null)
            {
                return null;
            }

            // Every value kind is turned into text: a DWORD 5 becomes "5", while a string array or
            // byte array yields its type name rather than its contents.
            return v.ToString();
        }

        /// <summary>
        /// 指定キーと名前の値を指定の値で上書きする
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueName"></param>
        /// <param name="value"></param>
        public static void WriteValue(this RegistryKey key, string valueName, bool? value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (valueName == null)
            {
                throw new ArgumentNullException("valueName");
            }

            // Null means the setting is removed. The false argument to DeleteValue stops an
            // already absent name from raising an exception.
            if (value == null || !value.HasValue)
            {
                key.DeleteValue(valueName, false);
                return;
            }

            // true and false are stored as DWORD 1 and 0, the shape that ReadBool and
            // ReadValue(bool) read back.
            key.SetValue(valueName, value.Value == true ? 1 : 0, RegistryValueKind.DWord);
        }
        /// <summary>
        /// 指定キーと名前の値を読み込み、intに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static int ReadValue(this RegistryKey key, string name, int defValue)
        {
            // No conversion happens here. The stored value must already be a DWORD or be missing;
            // when it is missing, the boxed default is returned and unboxed.
            return (int)key.GetValue(name, defValue);
        }
        /// <summary>
        /// 指定キーと名前の値を指定の値で上書きする
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        public static void WriteValue(this RegistryKey key, string name, int? defValue)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            
            // A null argument deletes the value, so later ReadInt32 calls see null rather than an
            // old number.
            if (defValue == null || !defValue.HasValue)
            {
                key.DeleteValue(name, false);
            }
            else
            {
                // Boxing a non-null int? yields a boxed int, so SetValue receives a plain number
                // to store as a DWORD.
                key.SetValue(name, defValue, RegistryValueKind.DWord);
            }
        }
        /// <summary>
        /// 指定キーと名前の値を読み込み、longに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static long ReadValue(this RegistryKey key, string name, long defValue)
        {
            // Works only with a QWORD or a missing value, because a stored DWORD is boxed as int
            // and cannot be unboxed to long.
            return (long)key.GetValue(name, defValue);
        }
        /// <summary>
        /// 指定キーと名前の値を指定の値で上書きする
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        public static void WriteValue(this RegistryKey key, string name, long? defValue)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (defValue == null || !defValue.HasValue)
            {
                key.DeleteValue(name, false);
            }
            else
            {
                // Stored as a QWORD so that ReadInt64, ReadValue(long) and ReadDateTime can unbox
                // it as long.
                key.SetValue(name, defValue, RegistryValueKind.QWord);
            }
        }

        /// <summary>
        /// 指定キーと名前の値を読み込み、stringに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static string ReadValue(this RegistryKey key, string name, string defValue)
        {
            // Environment names in an expandable string are expanded by default, so a stored
            // "%TEMP%\app" comes back with the full temporary folder path in place of %TEMP%.
            return ReadValue(key, name, defValue, true);
        }
        /// <summary>
        /// 指定キーと名前の値を読み込み、stringに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <param name="expandPath"></param>
        /// <returns></returns>
        public static string ReadValue(this RegistryKey key, string name, string defValue, bool expandPath)
        {
            // With expandPath false, DoNotExpandEnvironmentNames returns the raw text with the
            // %NAME% markers kept. A missing name returns the default unchanged, and the string
            // cast throws for non-string kinds such as a DWORD.
            return (string)key.GetValue(name, defValue, expandPath ? RegistryValueOptions.None : RegistryValueOptions.DoNotExpandEnvironmentNames);
        }
        /// <summary>
        /// 指定キーと名前の値を読み込み、floatに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static float ReadValue(this RegistryKey key, string name, float defValue)
        {
            // The default is turned into text, passed through the string reader without expansion
            // and then parsed. A missing value yields defValue back, and a stored "2.5" yields
            // 2.5f.
            return float.Parse(ReadValue(key, name, defValue.ToString(), false));
        }
        /// <summary>
        /// 指定キーと名前の値を指定の値で上書きする
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        public static void WriteValue(this RegistryKey key, string name, float? defValue)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (defValue == null || !defValue.HasValue)
            {
                key.DeleteValue(name, false);
            }
            else
            {
                // Floats are kept as plain string values, not DWORDs, so ReadValue(float) and
                // ReadSingle parse the text back.
                WriteValue(key, name, defValue.Value.ToString());
            }
        }
        /// <summary>
        /// 指定キーと名前の値を指定の値で上書きする
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        public static void WriteValue(this RegistryKey key, string name, string defValue)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (defValue == null)
            {
                key.DeleteValue(name, false);
            }
            else
            {
                // Calls the four-argument writer with expandable false, so the text is stored as a
                // plain string and percent signs stay literal on read.
                WriteValue(key, name, defValue, false);
            }
        }
        /// <summary>
        /// 指定キーと名前の値を指定の値で上書きする
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <param name="expandable"></param>
        public static void WriteValue(this RegistryKey key, string name, string defValue, bool expandable)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (defValue == null)
            {
                key.DeleteValue(name, false);
            }
            else
            {
                // ExpandString marks the text so that readers asking for expansion get environment
                // names replaced; String stores the text as it is.
                key.SetValue(name, defValue, expandable ? RegistryValueKind.ExpandString : RegistryValueKind.String);
            }
        }
        /// <summary>
        /// 指定キーと名前の値を読み込み、stringの配列に変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static string[] ReadValue(this RegistryKey key, string name, string[] defValue)
        {
            // A multi-string value comes back as a string array. A missing name returns defValue
            // itself, which may be null.
            return (string[])key.GetValue(name, defValue);
        }
        /// <summary>
        /// 指定キーと名前の値を指定の値で上書きする
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        public static void WriteValue(this RegistryKey key, string name, string[] defValue)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (defValue == null)
            {
                key.DeleteValue(name, false);
            }
            else
            {
                // Each array element becomes one entry of a multi-string value, which
                // ReadValue(string[]) returns as an array again.
                key.SetValue(name, defValue, RegistryValueKind.MultiString);
            }
        }

        /// <summary>
        /// 指定キーと名前の値を読み込み、DateTimeに変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static DateTime? ReadDateTime(this RegistryKey key, string name)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            object v = key.GetValue(name);
            if (v == null)
            {
                return null;
            }

            // The QWORD holds the DateTime ticks written by WriteDateTime. The original Kind is
            // not stored, so the result always has Kind Unspecified.
            return new DateTime((long)v);
        }
        /// <summary>
        /// 指定キーと名前の値を指定の値で上書きする
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public static void WriteDateTime(this RegistryKey key, string name, DateTime? value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (!value.HasValue)
            {
                key.DeleteValue(name, false);
            }
            else
            {
                // Only the tick count is stored, through the long writer as a QWORD, and
                // ReadDateTime rebuilds the value from that count.
                WriteValue(key, name, (long?)value.Value.Ticks);
            }
        }

        /// <summary>
        /// 指定キーと名前の値を読み込み、バイト配列に変換する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static byte[] ReadValue(this RegistryKey key, string name, byte[] defValue)
        {
            // Binary values come back as byte arrays, and a missing name returns defValue.
            return (byte[])key.GetValue(name, defValue);
        }
        /// <summary>
        /// 指定キーと名前の値を指定の値で上書きする
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="defValue"></param>
        public static void WriteValue(this RegistryKey key, string name, byte[] defValue)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (defValue == null)
            {
                key.DeleteValue(name, false);
            }
            else
            {
                // Stored as Binary, which is also how ReadValue<T> recognises a value to hand to
                // BinaryFormatter.
                key.SetValue(name, defValue, RegistryValueKind.Binary);
            }
        }
        /// <summary>
        /// 指定キーと名前の値を読み込み、指定型に変換する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static T ReadValue<T>(this RegistryKey key, string name)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            Type type = typeof(T);
            // bool is handled before the generic path because it is stored as a DWORD rather than
            // as serialized data. A missing bool reads as false.
            if (type == typeof(bool))
            {
                return (T)(object)(key.ReadBool(name) ?? false);
            }

            // For every other type, a missing value gives default(T): null for reference types and
            // zero for value types.
            object v = key.GetValue(name);
            if (v == null)
            {
                return default(T);
            }

            // The decoder is chosen from the stored kind, not from T. A Binary value is taken as
            // BinaryFormatter output from WriteValue(object, true), and anything else as XML text
            // from WriteValue(object, false).
            if (v.GetType() == typeof(byte[]))
            {
                // Binary(BinaryFormatterでシリアライズしたもの)
                using (var stream = new MemoryStream())
                {
                    stream.Write(v as byte[], 0, ((byte[])v).Length);
                    stream.Flush();
                    // The stream is rewound after the bytes are written, otherwise Deserialize
                    // would start at the end and find no data.
                    stream.Seek(0, SeekOrigin.Begin);

                    // Only the requested type and the types it is made of may be built.
                    BinaryFormatter formatter = new BinaryFormatter { Binder = new ExpectedTypeBinder(type) };
                    // The binder throws SerializationException for any type outside T's graph, and
                    // the cast then checks that the root object is a T.
                    T ret = (T)formatter.Deserialize(stream);
                    stream.Close();
                    return ret;
                }
            }
            else
            {
                // String(XMLシリアライズしたもの)
                using (var sr = new StringReader(v.ToString()))
                {
                    // The XmlSerializer built for T parses the text. Invalid XML or a root element
                    // that does not match T raises InvalidOperationException.
                    XmlSerializer serializer = new XmlSerializer(type);
                    return (T)serializer.Deserialize(sr);
                }
            }
        }
        /// <summary>
        /// 指定キーと名前の値を指定の値で上書きする
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="obj"></param>
        /// <param name="useBinary"></param>
        public static void WriteValue(this RegistryKey key, string name, object obj, bool useBinary)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            // A null object deletes the value, so ReadValue<T> later returns default(T) for it.
            if (obj == null)
            {
                key.DeleteValue(name, false);
                return;
            }

            // useBinary picks the format that ReadValue<T> will detect: binary produces a Binary
            // value, and XML produces a string value.
            if (useBinary)
            {
                using (var stream = new MemoryStream())
                {
                    var formatter = new BinaryFormatter();
                    // BinaryFormatter needs the object's type to be marked serializable, otherwise
                    // Serialize throws.
                    formatter.Serialize(stream, obj);
                    stream.Flush();
                    // ToArray copies all written bytes regardless of the stream position, so no
                    // rewind is needed before storing them.
                    var array = stream.ToArray();
                    WriteValue(key, name, array);
                    stream.Close();
                }
            }
            else
            {
                var sb = new StringBuilder();
                using (StringWriter sw = new StringWriter(sb))
                {
                    // The serializer uses the runtime type of obj, so ReadValue<T> reads the value
                    // back when T is that same type.
                    var serializer = new XmlSerializer(obj.GetType());
                    serializer.Serialize(sw, obj);
                    sw.Flush();
                    // The XML goes through the non-expandable string writer, so percent signs in
                    // the text are not expanded when it is read.
                    WriteValue(key, name, sb.ToString());
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Lets callers pass only a callback; the state argument handed to it is always null.
        /// </summary>
        public static void Send(this System.Threading.SynchronizationContext context, System.Threading.SendOrPostCallback callback)
        {
            context.Send(callback, null);
        }

        /// <summary>
        /// BinaryFormatterが復元してよい型を、指定型とそのフィールド・要素・型引数の型、
        /// およびそれらだけを型引数に持つmscorlibのジェネリック型(比較子、KeyValuePairなど)に限る
        /// </summary>
        sealed class ExpectedTypeBinder : SerializationBinder
        {
            /// <summary>
            /// Holds every type the binder accepts directly. It is filled in the constructor and
            /// only read afterwards.
            /// </summary>
            readonly HashSet<Type> _expected = new HashSet<Type>();

            public ExpectedTypeBinder(Type type)
            {
                Add(type);
            }

            /// <summary>
            /// Walks the requested type's graph recursively: array element types, generic type
            /// arguments, and the declared public and non-public instance fields of the type and
            /// each of its base classes.
            /// </summary>
            void Add(Type type)
            {
                // HashSet.Add returns false for a type already seen, which stops recursion on
                // cycles such as a type with a field of its own type. GetElementType returns null
                // for non-array types, and the null check ends that branch.
                if (type == null || !_expected.Add(type))
                {
                    return;
                }
                // For T = int[], this step adds int after int[] itself.
                Add(type.GetElementType());
                foreach (var argument in type.GetGenericArguments())
                {
                    Add(argument);
                }
                // DeclaredOnly together with the base-type loop collects private fields of base
                // classes, which a single GetFields call on the derived type would leave out.
                for (var t = type; t != null; t = t.BaseType)
                {
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Add(field.FieldType);
                    }
                }
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // The formatter supplies the assembly and type names separately, so they are
                // joined into an assembly-qualified name for lookup. A name that cannot be
                // resolved gives null and is rejected.
                var type = Type.GetType(typeName + ", " + assemblyName);
                // && binds tighter than ||, so a resolved type passes if it is in the set, or if
                // it is a generic type from the core library whose every type argument is in the
                // set. For example, with string in the set, a core-library generic over string
                // passes even though the field walk never reached it.
                if (type == null || !_expected.Contains(type)
                    && !(type.IsGenericType && type.Assembly == typeof(object).Assembly && type.GetGenericArguments().All(_expected.Contains)))
                {
                    throw new SerializationException("Unexpected type in binary value: " + typeName);
                }
                return type;
            }
        }
    }

}
