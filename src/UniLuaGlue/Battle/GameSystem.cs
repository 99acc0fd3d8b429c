/*
 * Exposes battle-wide static services to Lua as "Battle.GameSystem". OpenLib registers two kinds
 * of function. Some are ellania.Battle.Lua.GameSystem methods that already take an ILuaState and
 * handle the stack themselves. The rest are local wrappers that read arguments from index 1
 * upward, clear the stack, call the matching static method and push at most one result. No
 * function here checks for a self table, so scripts call them with a dot, e.g.
 * GameSystem.PlaySe(clip); colon syntax would shift every argument by one.
 */
using System;
using UniLua;
using UniLuaHelper;
using UniLuaHelper.UnityClasses;
using ellania.Battle.Lua;

namespace UniLuaGlue.Battle
{
    using Utility = UniLuaHelper.Utility;
    public class GameSystem : UniLuaBinder.BindInterface
    {
        private const string kLibName = "Battle.GameSystem";

        public GameSystem() {
        }

        public void LoadTo(ILuaState lua) {
            lua.L_RequireF(kLibName, OpenLib, false);
            Utility.RegisterLib(lua, kLibName);
        }

        public static int OpenLib(ILuaState lua) {
            lua.SetTop(0);
            // The first eleven entries and ReadyCalculateImagenaryDamage point straight at
            // ellania.Battle.Lua.GameSystem. Since they fill the same NameFuncPair slot as the
            // local wrappers, they share the ILuaState-to-int signature, and their argument
            // reading and result counts live in that class.
            NameFuncPair[] funcs = {
                new NameFuncPair("GetCharacterClassTable", ellania.Battle.Lua.GameSystem.GetCharacterClassTable),
                new NameFuncPair("GetCharacterSexTable", ellania.Battle.Lua.GameSystem.GetCharacterSexTable),
                new NameFuncPair("GetCharacterGroupTable", ellania.Battle.Lua.GameSystem.GetCharacterGroupTable),
                new NameFuncPair("GetAttackAreaTable", ellania.Battle.Lua.GameSystem.GetAttackAreaTable),
                new NameFuncPair("GetCharacterSearchCFunctionTable", ellania.Battle.Lua.GameSystem.GetCharacterSearchCFunctionTable),
                new NameFuncPair("GetDamageNumberStyleTable", ellania.Battle.Lua.GameSystem.GetDamageNumberStyleTable),
                new NameFuncPair("GetBufferKindTable", ellania.Battle.Lua.GameSystem.GetBufferKindTable),
                new NameFuncPair("GetBufferSideTable", ellania.Battle.Lua.GameSystem.GetBufferSideTable),
                new NameFuncPair("GetAbilityConditionTypeTable", ellania.Battle.Lua.GameSystem.GetAbilityConditionTypeTable),
                new NameFuncPair("GetMessageWindowAlignTable", ellania.Battle.Lua.GameSystem.GetMessageWindowAlignTable),
                new NameFuncPair("LuaMathRandom", ellania.Battle.Lua.GameSystem.LuaMathRandom),
                new NameFuncPair("GetHitCountRate", GetHitCountRate),
                new NameFuncPair("GetClassRate", GetClassRate),
                new NameFuncPair("PlaySe", PlaySe),
                new NameFuncPair("PlayVoice", PlayVoice),
                new NameFuncPair("GetAudioClip", GetAudioClip),
                new NameFuncPair("SpawnEffect", SpawnEffect),
                new NameFuncPair("SpawnJyaraJyaraObject", SpawnJyaraJyaraObject),
                new NameFuncPair("CriticalHit", CriticalHit),
                new NameFuncPair("CooperationAttackHit", CooperationAttackHit),
                new NameFuncPair("SpawnBlockObject", SpawnBlockObject),
                new NameFuncPair("GetCamera", GetCamera),
                new NameFuncPair("GetSkillProduction", GetSkillProduction),
                new NameFuncPair("GetMessageWindow", GetMessageWindow),
                new NameFuncPair("WaitOtherCharacer", WaitOtherCharacer),
                new NameFuncPair("ReleaseWaitCharacer", ReleaseWaitCharacer),
                new NameFuncPair("ReadyCalculateImagenaryDamage", ellania.Battle.Lua.GameSystem.ReadyCalculateImagenaryDamage),
                new NameFuncPair("ResetImaginaryDamage", ResetImaginaryDamage),

            };

            lua.L_NewLib(funcs);

            // The library shares the default bound-class metatable from the Lua registry and
            // is its own __index.
            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");
            lua.SetMetaTable(-2);
            // SetField pops this duplicate to store the library as its own __index, leaving the
            // library at -1 as the single return value.
            lua.PushValue(-1);
            lua.SetField(-2, "__index");


            Utility.SetBindTable(lua, "ellania.Battle.Lua.GameSystem");

            return 1;
        }

        private static int GetHitCountRate(ILuaState lua) {

            // Takes no arguments; anything passed is dropped.
            lua.SetTop(0);

            float r = ellania.Battle.Lua.GameSystem.GetHitCountRate();

            lua.PushNumber(r);
            return 1;
        }

        private static int GetClassRate(ILuaState lua) {

            // ToInteger yields 0 for nil or non-numbers, so GetClassRate() with no arguments runs
            // as GetClassRate(0, 0).
            int arg0 = lua.ToInteger(1);
            int arg1 = lua.ToInteger(2);

            lua.SetTop(0);

            float r = ellania.Battle.Lua.GameSystem.GetClassRate(arg0, arg1);

            lua.PushNumber(r);
            return 1;
        }

        private static int PlaySe(ILuaState lua) {

            // If the value at index 1 does not unwrap to an AudioClip, the as cast hands null to
            // PlaySe.
            UnityEngine.AudioClip arg0 = Utility.GetInstance(lua, 1) as UnityEngine.AudioClip;

            lua.SetTop(0);

            ellania.Battle.Lua.GameSystem.PlaySe(arg0);
            return 0;
        }

        private static int PlayVoice(ILuaState lua) {

            // Same argument handling as PlaySe.
            UnityEngine.AudioClip arg0 = Utility.GetInstance(lua, 1) as UnityEngine.AudioClip;

            lua.SetTop(0);

            ellania.Battle.Lua.GameSystem.PlayVoice(arg0);
            return 0;
        }

        private static int GetAudioClip(ILuaState lua) {

            // ToString gives null for nil or for values that are neither strings nor numbers, and
            // that null is passed on as the clip name.
            string arg0 = lua.ToString(1);

            lua.SetTop(0);

            UnityEngine.AudioClip r = ellania.Battle.Lua.GameSystem.GetAudioClip(arg0);

            // Pushed as "UnityEngine.AudioClip", the type PlaySe and PlayVoice unwrap, so a
            // returned clip can be passed straight to them.
            Utility.PushInstance(lua, "UnityEngine.AudioClip", r);

            return 1;
        }

        private static int SpawnEffect(ILuaState lua) {

            string arg0 = lua.ToString(1);

            lua.SetTop(0);

            ellania.Battle.Lua.EffectObject r = ellania.Battle.Lua.GameSystem.SpawnEffect(arg0);

            // Pushed under the ellania.Battle.Lua.EffectObject class name.
            Utility.PushInstance(lua, "ellania.Battle.Lua.EffectObject", r);

            return 1;
        }

        private static int SpawnJyaraJyaraObject(ILuaState lua) {

            ellania.Battle.Lua.Character arg0 = Utility.GetInstance(lua, 1) as ellania.Battle.Lua.Character;
            ellania.Battle.Lua.Character arg1 = Utility.GetInstance(lua, 2) as ellania.Battle.Lua.Character;
            int arg2 = lua.ToInteger(3);
            // The arguments are read in order from index 1 to 4. ToBoolean treats only nil and
            // false as false, so an omitted fourth argument passes false.
            bool arg3 = lua.ToBoolean(4);

            lua.SetTop(0);

            ellania.Battle.Lua.GameSystem.SpawnJyaraJyaraObject(arg0, arg1, arg2, arg3);
            return 0;
        }

        private static int CriticalHit(ILuaState lua) {

            // The position at index 1 goes through the Vector3 converter before the stack is
            // cleared.
            UnityEngine.Vector3 arg0 = UniLuaHelper.UnityClasses.Convert.Vector3.Get(lua, 1);

            lua.SetTop(0);

            ellania.Battle.Lua.GameSystem.CriticalHit(arg0);
            return 0;
        }

        private static int CooperationAttackHit(ILuaState lua) {

            UnityEngine.Vector3 arg0 = UniLuaHelper.UnityClasses.Convert.Vector3.Get(lua, 1);
            // An omitted second argument reads as false.
            bool arg1 = lua.ToBoolean(2);

            lua.SetTop(0);

            ellania.Battle.Lua.GameSystem.CooperationAttackHit(arg0, arg1);
            return 0;
        }

        private static int SpawnBlockObject(ILuaState lua) {

            UnityEngine.Vector3 arg0 = UniLuaHelper.UnityClasses.Convert.Vector3.Get(lua, 1);

            lua.SetTop(0);

            ellania.Battle.Lua.GameSystem.SpawnBlockObject(arg0);
            return 0;
        }

        private static int GetCamera(ILuaState lua) {

            lua.SetTop(0);

            ellania.Battle.Lua.Move2DCamera r = ellania.Battle.Lua.GameSystem.GetCamera();

            // This is the class name Battle.Move2DCamera passes to SetBindTable.
            Utility.PushInstance(lua, "ellania.Battle.Lua.Move2DCamera", r);

            return 1;
        }

        private static int GetSkillProduction(ILuaState lua) {

            lua.SetTop(0);

            ellania.Battle.Lua.SkillProduction r = ellania.Battle.Lua.GameSystem.GetSkillProduction();

            Utility.PushInstance(lua, "ellania.Battle.Lua.SkillProduction", r);

            return 1;
        }

        private static int GetMessageWindow(ILuaState lua) {

            lua.SetTop(0);

            // The pushed class name matches the one Battle.MessageWindow binds.
            ellania.Battle.Lua.MessageWindow r = ellania.Battle.Lua.GameSystem.GetMessageWindow();

            Utility.PushInstance(lua, "ellania.Battle.Lua.MessageWindow", r);

            return 1;
        }

        private static int WaitOtherCharacer(ILuaState lua) {

            // Anything that does not unwrap to a Character reaches the call as null.
            ellania.Battle.Lua.Character arg0 = Utility.GetInstance(lua, 1) as ellania.Battle.Lua.Character;

            lua.SetTop(0);

            ellania.Battle.Lua.GameSystem.WaitOtherCharacer(arg0);
            return 0;
        }

        private static int ReleaseWaitCharacer(ILuaState lua) {

            // Takes no arguments.
            lua.SetTop(0);

            ellania.Battle.Lua.GameSystem.ReleaseWaitCharacer();
            return 0;
        }

        private static int ResetImaginaryDamage(ILuaState lua) {

            // Unwraps the Character the same way as WaitOtherCharacer.
            ellania.Battle.Lua.Character arg0 = Utility.GetInstance(lua, 1) as ellania.Battle.Lua.Character;

            lua.SetTop(0);

            ellania.Battle.Lua.GameSystem.ResetImaginaryDamage(arg0);
            return 0;
        }


    }

}
