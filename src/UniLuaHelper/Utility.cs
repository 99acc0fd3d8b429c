/*
 * Moves values between C# and a UniLua stack and ties C# objects to Lua binding tables, which are
 * kept in a "BindTable" table in the Lua registry under each type's full name. SetBindTable stores
 * a binding and gives it the nearest bound base type's binding as metatable. PushInstance wraps an
 * object in a new table that holds it as light userdata under "_this", with the binding as
 * metatable, and GetInstance, ToObject and ToParameter read it back from that field. PushObject
 * and ToParameter dispatch on CLR type: arrays, primitives, strings and enums first, then
 * ConvertTable, then bindings.
 */
namespace UniLuaHelper {
    using System;
    using System.Reflection;
    using System.Text;
    using UnityEngine;
    using UniLua;
    using UniLuaBinder;

    public static class Utility {

        /// <summary>
        /// レジストリのインデックス
        /// </summary>
        private const int RegistryIndex = -1001000;

        /// <summary>
        /// インスタンス参照を格納するフィールド名
        /// </summary>
        private const string ThisInstanceField = "_this";

        /// <summary>
        /// エラーコールバックデリゲート
        /// </summary>
        public delegate void ErrorCallbackDelegate(string message);

        /// <summary>
        /// 標準エラーコールバック
        /// </summary>
        public static void DefaultErrorCallback(string error_message) {
            // Matches ErrorCallbackDelegate and sends the message to the Unity error log.
            Debug.LogError(error_message);
        }

        /// <summary>
        /// 文字列デコード
        /// </summary>
        public static string DecodeString(string str) {
            // Each UTF-16 char contributes sizeof(char), that is 2, raw bytes in memory order, so
            // a 3-char string yields 6 bytes; those bytes are then decoded as UTF-8.
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Enum値からLuaTableを作成
        /// </summary>
        public static void CreateEnumLuaTable(ILuaState lua, Type enum_type) {
            // Leaves the new table on top of the stack for the caller to store; each enum member
            // becomes a field mapping its name to its integer value.
            lua.NewTable();
            string[] names = Enum.GetNames(enum_type);
            Array    values = Enum.GetValues(enum_type);
            for (int i = 0; i < names.Length; i++) {
                // GetNames and GetValues list members in the same order, so names[i] pairs with
                // values[i]. The unboxing cast to int succeeds only for enums whose underlying
                // type is int. SetField(-2) stores into the table just below the pushed number and
                // pops that number.
                lua.PushInteger((int)values.GetValue(i));
                lua.SetField(-2, names[i]);
            }
        }

        /// <summary>
        /// Luaライブラリを登録
        /// </summary>
        public static void RegisterLib(ILuaState lua, string lib_name) {
            // Expects the library table on top of the stack. A name without a dot is assigned
            // straight to a global; "a.b.c" stores the table as a.b.c, creating any missing a or
            // a.b along the way.
            string[] table_names = lib_name.Split('.');
            if (table_names.Length <= 1) {
                // グローバル領域直下に登録
                lua.SetGlobal(table_names[0]);
                return;
            }

            // 第一階層の参照取得と存在チェック
            lua.GetGlobal(table_names[0]);
            // -1 means success; otherwise it holds the index of the first path segment whose
            // existing value is not a table.
            int error = -1;
            if (lua.IsNil(-1)) {
                // 第一階層が未定義(NIL) ならば最下層までテーブルを作成して登録
                lua.Pop(1);
                lua.NewTable();
                // The stack is now library then new table, the shape RegisterLibToNewTable needs
                // so that the library sits at -(1+index).
                RegisterLibToNewTable(lua, table_names, 1);
                lua.SetGlobal(table_names[0]);
                // What is popped here is the library table the caller pushed.
                lua.Pop(1);     // 最後にSetGlobal()で代入しているためスタックに積まれていない
            } else if (lua.IsTable(-1)) {
                // 第一階層が存在していて、中身がテーブル ならば、再帰的に次の階層をチェック
                error = RegisterLibToTable(lua, table_names, 1);
                lua.Pop(2);     // テーブルの参照 と lua.GetGlobal(table_names[0]) で取得した参照を破棄
            } else {
                // 第一階層が存在していて、テーブル でもない場合
                error = 0;
            }

            // エラー時メッセージ出力
            if (0 <= error) {
                // Builds the dotted path up to the failing segment: for "a.b.c" where a.b holds a
                // number, error is 1 and the message names "a.b"; if a itself is not a table,
                // error is 0 and it names "a".
                string table_name = table_names[0];
                for (int i = 1; i <= error; i++) {
                    table_name += "." + table_names[i];
                }
                Debug.LogError(string.Format("RegisterLib(\"{0}\") \"{1}\" is not table.", lib_name, table_name));
            }
        }
        /// <summary>
        /// Builds the missing levels from table_names[index] down. On entry the stack holds the
        /// library followed by exactly index tables, one per level already opened, so the library
        /// is at -(1+index). For "a.b.c" with no global a: stack [lib, t_a]; index 1 pushes t_b,
        /// index 2 copies lib from -3 and sets t_b.c, then index 1 sets t_a.b = t_b, leaving [lib,
        /// t_a].
        /// </summary>
        private static void RegisterLibToNewTable(ILuaState lua, string[] table_names, int index) {
            if (index + 1 < table_names.Length) {
                // 最下層テーブルの参照を取得
                // 1. 新規テーブルを作成
                lua.NewTable();

                // 2. 次の階層を作成 or 下位の処理へ
                RegisterLibToNewTable(lua, table_names, index + 1);

                // 3. 次の階層を設定
                lua.SetField(-2, table_names[index]);
            } else {
                // 対応したテーブルの参照をスタックにコピー
                lua.PushValue(-(1 + index));
                lua.SetField(-2, table_names[index]);
            }
        }
        /// <summary>
        /// Walks existing tables level by level with the same stack shape as RegisterLibToNewTable,
        /// so the library stays at -(1+index). A nil level hands off to RegisterLibToNewTable, an
        /// existing table recurses and then pops its own level, and any other value stops the walk.
        /// Returns -1 on success or the failing index.
        /// </summary>
        private static int RegisterLibToTable(ILuaState lua, string[] table_names, int index) {
            if (index + 1 < table_names.Length) {
                // 次の階層が存在するか？
                lua.GetField(-1, table_names[index]);
                if (lua.IsNil(-1)) {
                    // 次の階層が存在しない場合、次の階層をネストしたテーブルを新規に作成して代入
                    lua.Pop(1);
                    lua.NewTable();
                    RegisterLibToNewTable(lua, table_names, index + 1);
                    lua.SetField(-2, table_names[index]);
                } else if (lua.IsTable(-1)) {
                    // 次の階層が存在していて、中身がテーブル ならば、再帰的に次の階層をチェック
                    int error = RegisterLibToTable(lua, table_names, index + 1);
                    if (0 <= error) {
                        return error;
                    }
                    // Drops the table fetched by GetField so the caller's own level is on top
                    // again.
                    lua.Pop(1);
                } else {
                    // 次の階層が存在していて、テーブル でもない場合
                    return index;      // 失敗
                }
            } else {
                // 対応したテーブルの参照をスタックにコピー
                lua.PushValue(-(1 + index));
                lua.SetField(-2, table_names[index]);
            }
            return -1;      // 成功
        }
        /// <summary>
        /// 指定名のバインドテーブルを取得
        /// </summary>
        public static void GetBindTable(ILuaState lua, string name) {
            // Leaves only BindTable[name] on the stack, which is nil when no binding of that name
            // was stored.
            lua.GetField(RegistryIndex, "BindTable");       // stack +1
            lua.GetField(-1, name);                         // stack +1
            lua.Remove(-2);                                 // stack -1
        }

        /// <summary>
        /// 指定名のバインドテーブルを設定
        /// </summary>
        public static void SetBindTable(ILuaState lua, string name) {
            // Expects the binding table on top of the stack, where it stays after the call. The
            // copy pushed next is what SetField stores as BindTable[name] and pops, leaving
            // [binding, BindTable].
            lua.GetField(RegistryIndex, "BindTable");
            lua.PushValue(-2);
            lua.SetField(-2, name);

            // 継承元のメタテーブルを設定
            // ※  型の名称からバインディングされているか？を判断してメタテーブル側に追加している
            //     継承している型に代入していないため、インスタンスの型から取得時にフルパスを検索する必要あり
            Type type = Type.GetType(name);
            // Type.GetType resolves a plain full name only for types in the calling assembly or
            // mscorlib; otherwise it returns null and no base metatable is set.
            if (type != null) {
                SetBaseMetatable(lua, type.BaseType);
            }

            // Pops BindTable, leaving the binding table on top as on entry.
            lua.Pop(1);
        }
        /// <summary>
        /// Climbs the base-type chain, skipping classes without ClassAttribute or without an entry
        /// in BindTable (at -1), and makes the first match the metatable of the binding table,
        /// which is at -3 once the lookup result is pushed. Only bases stored before this call are
        /// found, so base types must be registered first; with no match the chain ends at null and
        /// nothing changes.
        /// </summary>
        private static void SetBaseMetatable(ILuaState lua, Type type) {
            if (type == null) { return; }
            object[] attr = type.GetCustomAttributes(typeof(ClassAttribute), false);
            if (attr.Length > 0) {
                lua.GetField(-1, type.FullName);
                if (!lua.IsNil(-1)) {
                    lua.SetMetaTable(-3);
                    return;
                } else {
                    lua.Pop(1);
                }
            }
            SetBaseMetatable(lua, type.BaseType);
        }

        /// <summary>
        /// インスタンスのメタテーブルを設定
        /// </summary>
        public static void PushInstanceMetaTableFromStack(ILuaState lua, int index, object instance) {
            // Pushes a new per-instance table holding the object under "_this" and sets the
            // binding table at index as its metatable. The net stack effect is +1.
            lua.NewTable();

            // ネイティブプロパティ登録
            lua.PushLightUserData(instance);
            lua.SetField(-2, ThisInstanceField);

            // インスタンスのメタテーブル(静的メンバ/メソッド登録) をインスタンスのメタテーブルに設定する
            lua.PushValue(index >= 0 ? index : index-1);
            lua.SetMetaTable(-2);
        }

        /// <summary>
        /// インスタンスから適切なテーブルを渡す
        /// </summary>
        public static void PushInstance(ILuaState lua, Type type, object instance) {
            PushInstance(lua, type.FullName, instance);
        }

        /// <summary>
        /// インスタンスから適切なテーブルを渡す
        /// </summary>
        public static void PushInstance(ILuaState lua, string name, object instance) {
            // Always pushes exactly one value: nil for a null instance, the bare light userdata
            // when name has no binding, or an instance table otherwise.
            if (instance != null) {
                // バインドテーブルがあれば、インスタンスのメタテーブルを作成してバインドを返す
                lua.GetField(RegistryIndex, "BindTable");       // stack +1
                lua.GetField(-1, name);                         // stack +1
                lua.Remove(-2);                                 // stack -1
                if (lua.IsNil(-1)) {
                    // バインドテーブルがなければ、LightUserdata で返す
                    lua.Pop(1);
                    lua.PushLightUserData(instance);
                } else {
                    // バインドテーブルがあれば、インスタンスのメタテーブルを作成してバインドを返す
                    PushInstanceMetaTableFromStack(lua, -1, instance);
                    // Removes the binding table beneath the new instance table.
                    lua.Remove(-2);
                }
            } else {
                // インスタンスが無い
                lua.PushNil();
            }
        }

        /// <summary>
        /// Luaテーブルからオブジェクトインスタンスを返す
        /// </summary>
        public static object GetInstance(ILuaState lua, int index) {
            object ret = null;
            // Tables are instance tables from PushInstance and give up the object in "_this"; any
            // other value is read directly, which covers light userdata pushed when no binding
            // exists. The stack is left as it was.
            if (lua.IsTable(index)) {
                lua.GetField(index, ThisInstanceField);
                ret = lua.ToObject(-1);
                lua.Pop(1);
            } else {
                ret = lua.ToObject(index);
            }
            return ret;
        }

        /// <summary>
        /// オブジェクトをプッシュ
        /// </summary>
        public static void PushObject(ILuaState lua, object obj) {
            if (obj != null) {
                PushObject(lua, obj, obj.GetType());
            } else {
                lua.PushNil();
            }
        }
        /// <summary>
        /// オブジェクトをプッシュ
        /// </summary>
        public static void PushObject(ILuaState lua, object obj, Type type) {
            // A declared type of object is replaced by the runtime type, so boxed primitives still
            // take the typed branches; with a null obj the declared type is kept.
            if (type == typeof(object) && obj != null) {
                type = obj.GetType();
            }
            // Checks run in order, so arrays are handled before any other type.
            if (type.IsArray) {
                PushArray(lua, obj, type);
            } else if (type == typeof(int)) {
                lua.PushInteger((int)obj);
            } else if (type == typeof(uint)) {
                lua.PushUnsigned((uint)obj);
            } else if (type == typeof(long)) {
                // In the default unchecked context a long is reinterpreted as unsigned, so -1
                // becomes 18446744073709551615; ToParameter casts it back for long parameters.
                lua.PushUInt64((UInt64)(long)obj);
            } else if (type == typeof(ulong)) {
                lua.PushUInt64((UInt64)obj);
            } else if (type == typeof(float)) {
                lua.PushNumber((float)obj);
            } else if (type == typeof(double)) {
                lua.PushNumber((double)obj);
            } else if (type == typeof(bool)) {
                lua.PushBoolean((bool)obj);
            } else if (type == typeof(string)) {
                lua.PushString((string)obj);
            } else if (type.IsEnum) {
                // Enum values go out as plain integers, matching the tables built by
                // CreateEnumLuaTable; the unboxing cast requires an int-based enum.
                lua.PushInteger((int)obj);
            } else {
                // ConvertTable supplies static push and get methods for specific types, invoked
                // through reflection with a null target; a type found there is not wrapped as an
                // instance.
                ConvertTable.Data data = ConvertTable.Find(type);
                if (data != null) {
                    data.push.Invoke(null, new object[] { lua, obj });
                } else {
                    // Any other type goes through its binding by full name, falling back to light
                    // userdata.
                    PushInstance(lua, type.FullName, obj);
                }
            }
        }
        /// <summary>
        /// 配列をプッシュ
        /// </summary>
        public static void PushArray(ILuaState lua, object obj, Type type) {
            // Lua sequences are 1-based, so element i goes under key i+1. Each element's own
            // runtime type is used, and a null element is pushed as nil.
            lua.NewTable();
            Array array = obj as Array;
            for (int i = 0; i < array.Length; i++) {
                object value = array.GetValue(i);
                lua.PushInteger(i + 1);
                PushObject(lua, value);
                lua.SetTable(-3);
            }
        }

        /// <summary>
        /// スタックからオブジェクトを取得
        /// </summary>
        public static object ToObject(ILuaState lua, int index) {
            object ret = null;
            // Converts by the Lua value's own type, not a requested CLR type; nil, functions and
            // any other unlisted type give null.
            LuaType type = lua.Type(index);
            if (type == LuaType.LUA_TBOOLEAN) {
                ret = lua.ToBoolean(index);
            } else if (type == LuaType.LUA_TLIGHTUSERDATA) {
                ret = lua.ToObject(index);
            } else if (type == LuaType.LUA_TNUMBER) {
                ret = lua.ToNumber(index);
            } else if (type == LuaType.LUA_TUINT64) {
                ret = lua.ToUInt64(index);
            } else if (type == LuaType.LUA_TSTRING) {
                ret = lua.ToString(index);
            } else if (type == LuaType.LUA_TTABLE) {
                // A table with "_this" is treated as an instance, and one without it is read as a
                // sequence into object[]. The fetched field is popped before ToArray so a relative
                // index still names the table.
                lua.GetField(index, ThisInstanceField);
                if (!lua.IsNil(-1)) {
                    ret = lua.ToObject(-1);
                    lua.Pop(1);
                } else {
                    lua.Pop(1);
                    ret = ToArray(lua, index);
                }
            }
            return ret;
        }
        /// <summary>
        /// 配列を返す
        /// </summary>
        public static object ToArray( ILuaState lua, int index) {
            // 要素数の取得
            int length = lua.L_Len(index);
            object[] array = new object[length];
            // Made absolute because each iteration pushes a key and then the value, which would
            // move a relative index. Keys 1..length fill slots 0..length-1, and nested tables
            // become nested object[] or instances.
            int tableIndex = lua.AbsIndex(index);
            for (int i = 0; i < length; i++) {
                lua.PushInteger(i + 1);
                lua.GetTable(tableIndex);
                array[i] = ToObject(lua, -1);
                lua.Pop(1);
            }
            return array;
        }

        /// <summary>
        /// スタックからパラメータ用に変換
        /// </summary>
        public static object ToParameter(ILuaState lua, int index, Type type) {
            object ret = null;
            // Converts toward the declared parameter type as the counterpart of PushObject. Object
            // parameters get ToObject's loose mapping, long reverses PushObject's unsigned cast,
            // float is narrowed from the Lua number, and enums come back as a boxed int. Types
            // outside the list use ConvertTable's get method or the instance in "_this".
            if (type == typeof(System.Object)) {
                ret = ToObject(lua, index);
            } else if (type.IsArray) {
                ret = ToParameterArray(lua, index, type);
            } else if (type == typeof(int)) {
                ret = lua.ToInteger(index);
            } else if (type == typeof(uint)) {
                ret = lua.ToUnsigned(index);
            } else if (type == typeof(long)) {
                ret = (long)lua.ToUInt64(index);
            } else if (type == typeof(ulong)) {
                ret = lua.ToUInt64(index);
            } else if (type == typeof(float)) {
                ret = (float)lua.ToNumber(index);
            } else if (type == typeof(double)) {
                ret = lua.ToNumber(index);
            } else if (type == typeof(bool)) {
                ret = lua.ToBoolean(index);
            } else if (type == typeof(string)) {
                ret = lua.ToString(index);
            } else if (type.IsEnum) {
                ret = lua.ToInteger(index);
            } else {
                ConvertTable.Data data = ConvertTable.Find(type);
                if (data != null) {
                    ret = data.get.Invoke(null, new object[] { lua, index });
                } else {
                    ret = GetInstance(lua, index);
                }
            }
            return ret;
        }
        /// <summary>
        /// Luaの配列からパラメータ用に変換
        /// </summary>
        public static object ToParameterArray(ILuaState lua, int index, Type type) {
            // A non-table argument yields null, not an empty array.
            if (!lua.IsTable(index)) {
                return null;
            }
            Type element_type = type.GetElementType();
            int  length       = lua.L_Len(index);
            // Created with the element type so the result fits a typed array parameter, e.g. an
            // int[] for type int[].
            Array array       = Array.CreateInstance((element_type), length);
            // Made absolute because pushing a key and a value in the loop would shift a relative
            // index.
            int  tableIndex   = lua.AbsIndex(index);
            for (int i = 0; i < length; i++) {
                lua.PushInteger(i + 1);
                lua.GetTable(tableIndex);
                array.SetValue(ToParameter(lua, -1, element_type), i);
                lua.Pop(1);
            }
            return array;
        }
        public static object ToParamArray(ILuaState lua, int index, Type type) {
            object ret = null;
            // Collects a params-style argument starting at slot index, which must be absolute
            // because it is compared with the top. When index is the last slot and holds a table,
            // that table is the array; otherwise every slot from index to top becomes one element,
            // so top 5 and index 3 give 3 elements. An index of top+1 gives an empty array.
            int top = lua.GetTop();
            if (top == index && lua.IsTable(index)) {
                ret = ToParameterArray(lua, index, type);
            } else {
                Type element_type = type.GetElementType();
                int length = top - index + 1;
                Array array = Array.CreateInstance((element_type), length);
                for (int i = 0; i < length; i++) {
                    array.SetValue(ToParameter(lua, index+i, element_type), i);
                }
                ret = array;
            }
            return ret;
        }

        /// <summary>
        /// カスタム属性の取得
        /// </summary>
        public static T GetCustomAttribute<T>(ICustomAttributeProvider provider) where T : Attribute {
            // Looks only at attributes declared directly on provider (inherit false) and returns
            // the first one, or null when there is none.
            object[] attrs = provider.GetCustomAttributes(typeof(T), false);
            if (attrs.Length > 0) {
                return attrs[0] as T;
            }
            return null;
        }

        /// <summary>
        /// スタック内をダンプ
        /// </summary>
        public static void OutputStack(ILuaState lua) {
            int length = lua.GetTop();
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Lua stack top={0}", length);
            // Slots are 1-based, so the loop reads 1..top, bottom first; values are read through
            // ILuaState.ToObject, not this class's ToObject.
            for (int i = 0; i < length; ++i) {
                sb.Append('\n');
                sb.Append(lua.ToObject(1 + i));
            }
            Debug.Log(sb.ToString());
        }
    }
}
