/*
 * Exposes a battle character object to Lua scripts as the module "Battle.Character". LoadTo
 * installs the module, and OpenLib builds its table of wrapper functions. Every wrapper follows
 * one path: check that argument 1 is a table, read the C# object from that table's "_this" field,
 * read any further arguments by stack position, clear the stack, call the C# member and push its
 * result. Methods with no result return 0. Getters return one value. Setters return the self
 * table, so calls can be chained. No state is shared between wrappers; everything passes through
 * the Lua stack of the call.
 */
using System;
using UniLua;
using UnityEngine;
using ellania.Battle;
using ellania.Battle.Lua;

namespace UniLuaGlue.Battle {
    /// <summary>
    /// Holds no fields, and every wrapper is static. The wrappers work only through the ILuaState
    /// they are handed, so one instance can install the module into any number of Lua states.
    /// </summary>
    public class Character : UniLuaBinder.BindInterface {

        /// <summary>
        /// The same string is used as the require key and as the name given to RegisterLib, so
        /// scripts must require exactly this name to get the table.
        /// </summary>
        private const string kLibName = "Battle.Character";

        /// <summary>
        /// There is nothing to initialise. All binding data ends up in the Lua module table and
        /// registry, not in this object.
        /// </summary>
        public Character() {}

        /// <summary>
        /// Installs the module into the given Lua state. It runs the require step first, so the
        /// table exists before RegisterLib is called with the same name.
        /// </summary>
        public void LoadTo(ILuaState lua)
        {
            // Following the luaL_requiref convention, OpenLib is called with the module name, and
            // the table it returns is stored in package.loaded under kLibName. The false flag
            // keeps it from also being assigned to a global. A copy of the table is left on top of
            // the stack when the next line runs.
            lua.L_RequireF(Character.kLibName, new CSharpFunctionDelegate(Character.OpenLib), false);
            // Receives the same module name, with the freshly required table still on the stack.
            // Any further registration is done by this helper.
            UniLuaHelper.Utility.RegisterLib(lua, Character.kLibName);
        }

        /// <summary>
        /// Builds the module table that scripts see as Battle.Character. The stack is cleared first
        /// so that L_NewLib leaves the new table at index -1. Once the shared
        /// "BindClassDefaultMetaTable" is set as its metatable, the table is pushed a second time
        /// and stored as its own "__index". An object whose metatable is this table then finds
        /// every function below by name, so obj:hp() resolves here. The final SetBindTable
        /// registers the table under "ellania.Battle.Lua.Character", which is the same type name
        /// PushInstance uses for this class. The method returns 1 so that require gets the table.
        /// "class" is mapped to character_class because class is a C# keyword. "party",
        /// "GetAttackTargets" and "SetKnockoutFactor" go straight to static members of
        /// ellania.Battle.Lua.Character, not to wrappers in this file.
        /// </summary>
        public static int OpenLib(ILuaState lua) {            lua.SetTop(0);            NameFuncPair[] funcList = new NameFuncPair[]{new NameFuncPair("party", new CSharpFunctionDelegate(ellania.Battle.Lua.Character.party)), new NameFuncPair("IsFencer", new CSharpFunctionDelegate(IsFencer)), new NameFuncPair("IsDefender", new CSharpFunctionDelegate(IsDefender)), new NameFuncPair("IsGrappler", new CSharpFunctionDelegate(IsGrappler)), new NameFuncPair("IsHealer", new CSharpFunctionDelegate(IsHealer)), new NameFuncPair("IsSniper", new CSharpFunctionDelegate(IsSniper)), new NameFuncPair("IsPsychicer", new CSharpFunctionDelegate(IsPsychicer)), new NameFuncPair("IsTransformer", new CSharpFunctionDelegate(IsTransformer)), new NameFuncPair("IsMale", new CSharpFunctionDelegate(IsMale)), new NameFuncPair("IsFemale", new CSharpFunctionDelegate(IsFemale)), new NameFuncPair("IsGreenGroup", new CSharpFunctionDelegate(IsGreenGroup)), new NameFuncPair("IsRedGroup", new CSharpFunctionDelegate(IsRedGroup)), new NameFuncPair("IsBlueGroup", new CSharpFunctionDelegate(IsBlueGroup)), new NameFuncPair("IsBlackGroup", new CSharpFunctionDelegate(IsBlackGroup)), new NameFuncPair("IsWhiteGroup", new CSharpFunctionDelegate(IsWhiteGroup)), new NameFuncPair("IsOtherGroup", new CSharpFunctionDelegate(IsOtherGroup)), new NameFuncPair("IsFrontRow", new CSharpFunctionDelegate(IsFrontRow)), new NameFuncPair("IsBackRow", new CSharpFunctionDelegate(IsBackRow)), new NameFuncPair("GetAttackTargets", new CSharpFunctionDelegate(ellania.Battle.Lua.Character.GetAttackTargets)), new NameFuncPair("SetNextTarget", new CSharpFunctionDelegate(SetNextTarget)), new NameFuncPair("CheckBlock", new CSharpFunctionDelegate(CheckBlock)), new NameFuncPair("Lock", new CSharpFunctionDelegate(Lock)), new NameFuncPair("Unlock", new CSharpFunctionDelegate(Unlock)), new NameFuncPair("AddHitCount", new CSharpFunctionDelegate(AddHitCount)), new NameFuncPair("CalculateCaltavanChainBonusRate", new CSharpFunctionDelegate(CalculateCaltavanChainBonusRate)), new NameFuncPair("Damage", new CSharpFunctionDelegate(Damage)), new NameFuncPair("ImaginaryDamage", new CSharpFunctionDelegate(ImaginaryDamage)), new NameFuncPair("ResetImaginaryDamage", new CSharpFunctionDelegate(ResetImaginaryDamage)), new NameFuncPair("SetKnockoutFactor", new CSharpFunctionDelegate(ellania.Battle.Lua.Character.SetKnockoutFactor)), new NameFuncPair("Recover", new CSharpFunctionDelegate(Recover)), new NameFuncPair("Resurrection", new CSharpFunctionDelegate(Resurrection)), new NameFuncPair("SetCooperationAttack", new CSharpFunctionDelegate(SetCooperationAttack)), new NameFuncPair("CheckCooperationAttack", new CSharpFunctionDelegate(CheckCooperationAttack)), new NameFuncPair("AddCooperationCount", new CSharpFunctionDelegate(AddCooperationCount)), new NameFuncPair("AddLinkedLevel", new CSharpFunctionDelegate(AddLinkedLevel)), new NameFuncPair("OnStartAttack", new CSharpFunctionDelegate(OnStartAttack)), new NameFuncPair("OnAttack", new CSharpFunctionDelegate(OnAttack)), new NameFuncPair("OnDamage", new CSharpFunctionDelegate(OnDamage)), new NameFuncPair("OnCooperationAttack", new CSharpFunctionDelegate(OnCooperationAttack)), new NameFuncPair("OnKnockout", new CSharpFunctionDelegate(OnKnockout)), new NameFuncPair("OnCritical", new CSharpFunctionDelegate(OnCritical)), new NameFuncPair("ResetAbilityActive", new CSharpFunctionDelegate(ResetAbilityActive)), new NameFuncPair("GetPartyIndex", new CSharpFunctionDelegate(GetPartyIndex)), new NameFuncPair("AddBuffer", new CSharpFunctionDelegate(AddBuffer)), new NameFuncPair("RemoveBufferKind", new CSharpFunctionDelegate(RemoveBufferKind)), new NameFuncPair("RemoveBufferKindSide", new CSharpFunctionDelegate(RemoveBufferKindSide)), new NameFuncPair("RemoveAllBuffer", new CSharpFunctionDelegate(RemoveAllBuffer)), new NameFuncPair("RemoveAllBufferSide", new CSharpFunctionDelegate(RemoveAllBufferSide)), new NameFuncPair("HaveBufferKind", new CSharpFunctionDelegate(HaveBufferKind)), new NameFuncPair("HaveBufferKindSide", new CSharpFunctionDelegate(HaveBufferKindSide)), new NameFuncPair("HaveBufferSide", new CSharpFunctionDelegate(HaveBufferSide)), new NameFuncPair("GetAudioClip", new CSharpFunctionDelegate(GetAudioClip)), new NameFuncPair("LoadAction", new CSharpFunctionDelegate(LoadAction)), new NameFuncPair("DuplicateVisual", new CSharpFunctionDelegate(DuplicateVisual)), new NameFuncPair("GetInstance", new CSharpFunctionDelegate(GetInstance)), new NameFuncPair("idle_animation_name", new CSharpFunctionDelegate(idle_animation_name)), new NameFuncPair("damage_animation_name", new CSharpFunctionDelegate(damage_animation_name)), new NameFuncPair("name", new CSharpFunctionDelegate(name)), new NameFuncPair("max_hp", new CSharpFunctionDelegate(max_hp)), new NameFuncPair("hp", new CSharpFunctionDelegate(hp)), new NameFuncPair("power", new CSharpFunctionDelegate(power)), new NameFuncPair("defense", new CSharpFunctionDelegate(defense)), new NameFuncPair("recovery", new CSharpFunctionDelegate(recovery)), new NameFuncPair("guts", new CSharpFunctionDelegate(guts)), new NameFuncPair("skill_level", new CSharpFunctionDelegate(skill_level)), new NameFuncPair("class", new CSharpFunctionDelegate(character_class)), new NameFuncPair("sex", new CSharpFunctionDelegate(sex)), new NameFuncPair("group", new CSharpFunctionDelegate(group)), new NameFuncPair("send_damage_rate", new CSharpFunctionDelegate(send_damage_rate)), new NameFuncPair("receive_damage_rate", new CSharpFunctionDelegate(receive_damage_rate)), new NameFuncPair("critical_probability_fixed", new CSharpFunctionDelegate(critical_probability_fixed)), new NameFuncPair("critical_probability_rate", new CSharpFunctionDelegate(critical_probability_rate)), new NameFuncPair("ignore_block", new CSharpFunctionDelegate(ignore_block)), new NameFuncPair("cant_block", new CSharpFunctionDelegate(cant_block)), new NameFuncPair("cant_cooperation", new CSharpFunctionDelegate(cant_cooperation)), new NameFuncPair("cooperation_time_bonus", new CSharpFunctionDelegate(cooperation_time_bonus)), new NameFuncPair("damage_reflection_rate", new CSharpFunctionDelegate(damage_reflection_rate)), new NameFuncPair("hp_takeover_rate", new CSharpFunctionDelegate(hp_takeover_rate)), new NameFuncPair("normal_attack_area", new CSharpFunctionDelegate(normal_attack_area)), new NameFuncPair("invincible", new CSharpFunctionDelegate(invincible)), new NameFuncPair("armor_point", new CSharpFunctionDelegate(armor_point)), new NameFuncPair("is_alive", new CSharpFunctionDelegate(is_alive)), new NameFuncPair("skill_name", new CSharpFunctionDelegate(skill_name)), new NameFuncPair("hit_count", new CSharpFunctionDelegate(hit_count)), new NameFuncPair("caltavan_chain", new CSharpFunctionDelegate(caltavan_chain)), new NameFuncPair("party_caltavan_chain", new CSharpFunctionDelegate(party_caltavan_chain)), new NameFuncPair("skill_super_cooperation", new CSharpFunctionDelegate(skill_super_cooperation)), new NameFuncPair("characteristic_color", new CSharpFunctionDelegate(characteristic_color)), new NameFuncPair("own_turn", new CSharpFunctionDelegate(own_turn))};            lua.L_NewLib(funcList);            lua.GetField(LuaDef.LUA_REGISTRYINDEX, "BindClassDefaultMetaTable");            lua.SetMetaTable(-2);            lua.PushValue(-1);            lua.SetField(-2,"__index");            UniLuaHelper.Utility.SetBindTable(lua, "ellania.Battle.Lua.Character");            return 1;
        }
        /// <summary>
        /// Script form is obj:IsFencer(). The colon supplies the object table as argument 1, and
        /// the wrapper returns one boolean. The steps below are the template that almost every
        /// other wrapper in the class copies.
        /// </summary>
        static int IsFencer(ILuaState lua) {
            // A dot call such as Character.IsFencer() passes no self, so index 1 is not a table
            // and the call is rejected with this message. L_Error raises a Lua error rather than
            // returning normally; the return statement exists only for the C# compiler.
            if (!lua.IsTable(1)) {                return lua.L_Error("IsFencer() is not static.");            }
            // Pushes the value stored under "_this" in the self table onto the top of the stack,
            // where ToObject(-1) reads it. The as cast yields the ellania.Battle.Lua.Character it
            // holds.
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            // Removes the pushed _this copy so the stack holds only the caller's arguments again,
            // with self at index 1 and any extra arguments from index 2 up.
            lua.Pop(1);
            // No other arguments are needed, so the stack can be cleared before the call. The
            // boolean pushed afterwards is then the only value left, which is what return 1 hands
            // back to Lua.
            lua.SetTop(0);
            bool ret = obj.IsFencer();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Same shape as IsFencer. It takes no arguments besides self and returns the boolean from
        /// obj.IsDefender().
        /// </summary>
        static int IsDefender(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsDefender() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsDefender();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Takes no extra arguments and returns obj.IsGrappler() as a Lua boolean.
        /// </summary>
        static int IsGrappler(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsGrappler() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsGrappler();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Takes no extra arguments and returns obj.IsHealer() as a Lua boolean.
        /// </summary>
        static int IsHealer(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsHealer() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsHealer();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Takes no extra arguments and returns obj.IsSniper() as a Lua boolean.
        /// </summary>
        static int IsSniper(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsSniper() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsSniper();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Takes no extra arguments and returns obj.IsPsychicer() as a Lua boolean.
        /// </summary>
        static int IsPsychicer(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsPsychicer() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsPsychicer();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Takes no extra arguments and returns obj.IsTransformer() as a Lua boolean.
        /// </summary>
        static int IsTransformer(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsTransformer() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsTransformer();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Returns obj.IsMale() to Lua. The raw value that IsMale and IsFemale test is also
        /// readable through the sex getter.
        /// </summary>
        static int IsMale(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsMale() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsMale();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Returns obj.IsFemale() to Lua with the same self-only argument shape as IsMale.
        /// </summary>
        static int IsFemale(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsFemale() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsFemale();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// First of six group predicates: Green, Red, Blue, Black, White and Other. They differ
        /// only in the member they call on obj. The raw value is also available through the group
        /// getter.
        /// </summary>
        static int IsGreenGroup(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsGreenGroup() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsGreenGroup();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Returns obj.IsRedGroup(). The stack is cleared before the push, so Lua receives exactly
        /// one boolean.
        /// </summary>
        static int IsRedGroup(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsRedGroup() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsRedGroup();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Returns obj.IsBlueGroup() as the single result.
        /// </summary>
        static int IsBlueGroup(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsBlueGroup() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsBlueGroup();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Returns obj.IsBlackGroup() as the single result.
        /// </summary>
        static int IsBlackGroup(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsBlackGroup() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsBlackGroup();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Returns obj.IsWhiteGroup() as the single result.
        /// </summary>
        static int IsWhiteGroup(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsWhiteGroup() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsWhiteGroup();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Returns obj.IsOtherGroup() as the single result.
        /// </summary>
        static int IsOtherGroup(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsOtherGroup() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsOtherGroup();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Returns obj.IsFrontRow(). IsFrontRow and IsBackRow are separate calls on obj, so a
        /// script should not assume one is derived from the other here.
        /// </summary>
        static int IsFrontRow(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsFrontRow() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsFrontRow();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Returns obj.IsBackRow() as the single result.
        /// </summary>
        static int IsBackRow(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("IsBackRow() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.IsBackRow();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Script form is obj:SetNextTarget(other). The second argument is another character table,
        /// and nothing is returned.
        /// </summary>
        static int SetNextTarget(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("SetNextTarget() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            // Utility.GetInstance converts the Lua value at index 2 into its C# object. The as
            // cast leaves targeter null when that object is not an ellania.Battle.Lua.Character.
            // This read must happen before SetTop(0), because clearing the stack removes index 2.
            ellania.Battle.Lua.Character targeter = (UniLuaHelper.Utility.GetInstance(lua, 2) as ellania.Battle.Lua.Character);
            lua.SetTop(0);
            // Returning 0 means the Lua call yields no values, so local x = obj:SetNextTarget(t)
            // leaves x nil.
            obj.SetNextTarget(targeter);            return 0;
        }
        /// <summary>
        /// Returns the int from obj.CheckBlock() as a Lua integer. Whatever its values mean is
        /// decided inside CheckBlock, not here.
        /// </summary>
        static int CheckBlock(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("CheckBlock() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            int ret = obj.CheckBlock();
            lua.PushInteger(ret);            return 1;
        }
        /// <summary>
        /// Takes the owner character at index 2 and forwards it to obj.Lock. Lock, Unlock and
        /// SetNextTarget all read a character from the same position.
        /// </summary>
        static int Lock(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("Lock() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            // Read before the stack is cleared on the next line. If owner is omitted in Lua, index
            // 2 is empty and the C# side receives whatever GetInstance makes of a missing value.
            ellania.Battle.Lua.Character owner = (UniLuaHelper.Utility.GetInstance(lua, 2) as ellania.Battle.Lua.Character);
            lua.SetTop(0);
            obj.Lock(owner);            return 0;
        }
        /// <summary>
        /// Mirror of Lock with the same argument position. The owner at index 2 goes to obj.Unlock.
        /// </summary>
        static int Unlock(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("Unlock() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            ellania.Battle.Lua.Character owner = (UniLuaHelper.Utility.GetInstance(lua, 2) as ellania.Battle.Lua.Character);
            lua.SetTop(0);
            obj.Unlock(owner);            return 0;
        }
        /// <summary>
        /// Takes only self and returns nothing. Any change AddHitCount makes shows up in Lua
        /// through the hit_count getter.
        /// </summary>
        static int AddHitCount(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("AddHitCount() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            obj.AddHitCount();            return 0;
        }
        /// <summary>
        /// The float result is pushed with PushNumber, which widens it to a Lua double. For
        /// example, a rate of 0.1f arrives in Lua as 0.100000001490116..., not as exactly 0.1.
        /// </summary>
        static int CalculateCaltavanChainBonusRate(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("CalculateCaltavanChainBonusRate() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            float ret = obj.CalculateCaltavanChainBonusRate();
            lua.PushNumber(ret);            return 1;
        }
        /// <summary>
        /// Script form is obj:Damage(amount, attacker, damage_type, by_own_skill). The four
        /// arguments are read from indices 2 to 5 in that fixed order.
        /// </summary>
        static int Damage(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("Damage() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            // ToInteger follows the Lua API convention, so a value that is not a number reads as 0
            // rather than raising an error.
            int damage = lua.ToInteger(2);
            ellania.Battle.Lua.Character attacker = (UniLuaHelper.Utility.GetInstance(lua, 3) as ellania.Battle.Lua.Character);
            int damage_type = lua.ToInteger(4);
            // Lua truthiness applies: only nil and false read as false. Passing 0 therefore gives
            // true, and leaving the fifth argument out gives false.
            bool damage_by_own_skill = lua.ToBoolean(5);
            // All four arguments are in C# locals by now. Clearing the stack before the call
            // leaves nothing behind, which matches return 0.
            lua.SetTop(0);
            obj.Damage(damage, attacker, damage_type, damage_by_own_skill);            return 0;
        }
        /// <summary>
        /// Like Damage but with only an amount at index 2 and an attacker at index 3. There is no
        /// type or own-skill flag.
        /// </summary>
        static int ImaginaryDamage(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("ImaginaryDamage() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _damage = lua.ToInteger(2);
            ellania.Battle.Lua.Character attacker = (UniLuaHelper.Utility.GetInstance(lua, 3) as ellania.Battle.Lua.Character);
            lua.SetTop(0);
            obj.ImaginaryDamage(_damage, attacker);            return 0;
        }
        /// <summary>
        /// Takes the attacker at index 2 and passes it to obj.ResetImaginaryDamage, the counterpart
        /// call to ImaginaryDamage.
        /// </summary>
        static int ResetImaginaryDamage(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("ResetImaginaryDamage() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            ellania.Battle.Lua.Character attacker = (UniLuaHelper.Utility.GetInstance(lua, 2) as ellania.Battle.Lua.Character);
            lua.SetTop(0);
            obj.ResetImaginaryDamage(attacker);            return 0;
        }
        /// <summary>
        /// The single integer at index 2 is passed straight to obj.Recover. A non-number reads as
        /// 0.
        /// </summary>
        static int Recover(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("Recover() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int damage = lua.ToInteger(2);
            lua.SetTop(0);
            obj.Recover(damage);            return 0;
        }
        /// <summary>
        /// Reads one integer at index 2 and hands it to obj.Resurrection. Nothing is returned.
        /// </summary>
        static int Resurrection(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("Resurrection() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int damage = lua.ToInteger(2);
            lua.SetTop(0);
            obj.Resurrection(damage);            return 0;
        }
        /// <summary>
        /// Script form is obj:SetCooperationAttack(attacker, power). The attacker is at index 2 and
        /// the number at index 3.
        /// </summary>
        static int SetCooperationAttack(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("SetCooperationAttack() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            ellania.Battle.Lua.Character attacker = (UniLuaHelper.Utility.GetInstance(lua, 2) as ellania.Battle.Lua.Character);
            // ToNumber gives a double, and the cast narrows it to float. A Lua value of 1.1, for
            // example, becomes the nearest float, 1.10000002384....
            float power = (float)(lua.ToNumber(3));
            lua.SetTop(0);
            obj.SetCooperationAttack(attacker, power);            return 0;
        }
        /// <summary>
        /// Takes an enemy character at index 2 and returns the boolean from
        /// obj.CheckCooperationAttack(enemy).
        /// </summary>
        static int CheckCooperationAttack(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("CheckCooperationAttack() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            ellania.Battle.Lua.Character enemy = (UniLuaHelper.Utility.GetInstance(lua, 2) as ellania.Battle.Lua.Character);
            lua.SetTop(0);
            bool ret = obj.CheckCooperationAttack(enemy);
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Takes only self, calls obj.AddCooperationCount() and returns nothing.
        /// </summary>
        static int AddCooperationCount(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("AddCooperationCount() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            obj.AddCooperationCount();            return 0;
        }
        /// <summary>
        /// Calls a member that both acts on obj and returns a bool. The bool is pushed so a script
        /// can test it in the same expression, as in if obj:AddLinkedLevel() then ... end.
        /// </summary>
        static int AddLinkedLevel(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("AddLinkedLevel() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            bool ret = obj.AddLinkedLevel();
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Takes one character at index 2 and forwards it to obj.OnStartAttack. OnStartAttack,
        /// OnAttack and OnDamage share this shape.
        /// </summary>
        static int OnStartAttack(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("OnStartAttack() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            ellania.Battle.Lua.Character enemy = (UniLuaHelper.Utility.GetInstance(lua, 2) as ellania.Battle.Lua.Character);
            lua.SetTop(0);
            obj.OnStartAttack(enemy);            return 0;
        }
        /// <summary>
        /// Forwards the character at index 2 to obj.OnAttack. There is no result.
        /// </summary>
        static int OnAttack(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("OnAttack() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            ellania.Battle.Lua.Character enemy = (UniLuaHelper.Utility.GetInstance(lua, 2) as ellania.Battle.Lua.Character);
            lua.SetTop(0);
            obj.OnAttack(enemy);            return 0;
        }
        /// <summary>
        /// Forwards the character at index 2 to obj.OnDamage. There is no result.
        /// </summary>
        static int OnDamage(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("OnDamage() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            ellania.Battle.Lua.Character enemy = (UniLuaHelper.Utility.GetInstance(lua, 2) as ellania.Battle.Lua.Character);
            lua.SetTop(0);
            obj.OnDamage(enemy);            return 0;
        }
        /// <summary>
        /// Takes only self. The C# OnCooperationAttack call has no parameters, so any extra Lua
        /// arguments are discarded by SetTop(0).
        /// </summary>
        static int OnCooperationAttack(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("OnCooperationAttack() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            obj.OnCooperationAttack();            return 0;
        }
        /// <summary>
        /// Takes only self and calls obj.OnKnockout(). Extra arguments are ignored.
        /// </summary>
        static int OnKnockout(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("OnKnockout() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            obj.OnKnockout();            return 0;
        }
        /// <summary>
        /// Takes only self and calls obj.OnCritical(). Extra arguments are ignored.
        /// </summary>
        static int OnCritical(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("OnCritical() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            obj.OnCritical();            return 0;
        }
        /// <summary>
        /// Script form is obj:ResetAbilityActive(n), where n is the integer value of an
        /// AbilityData.ConditionType.
        /// </summary>
        static int ResetAbilityActive(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("ResetAbilityActive() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            // A C# enum cast accepts any integer. Passing 2 gives (ConditionType)2 whether or not
            // a named member has that value, and a non-number argument gives (ConditionType)0.
            ellania.Battle.AbilityData.ConditionType type = (ellania.Battle.AbilityData.ConditionType)(lua.ToInteger(2));
            lua.SetTop(0);
            obj.ResetAbilityActive(type);            return 0;
        }
        /// <summary>
        /// Returns the int from obj.GetPartyIndex() as a Lua integer.
        /// </summary>
        static int GetPartyIndex(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("GetPartyIndex() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            int ret = obj.GetPartyIndex();
            lua.PushInteger(ret);            return 1;
        }
        /// <summary>
        /// The only wrapper with a variable argument list. Everything from index 2 onward is handed
        /// to ToParamArray to build the object[] for obj.AddBuffer.
        /// </summary>
        static int AddBuffer(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("AddBuffer() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            // The conversion is done by ToParamArray, which is given the start index 2 and the
            // target type object[]. The as cast yields null if the helper returns something else.
            object[] args = (UniLuaHelper.Utility.ToParamArray(lua, 2, typeof(object[])) as object[]);
            lua.SetTop(0);
            obj.AddBuffer(args);            return 0;
        }
        /// <summary>
        /// Takes a buffer id at index 2 and passes it to obj.RemoveBufferKind.
        /// </summary>
        static int RemoveBufferKind(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("RemoveBufferKind() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int buf_id = lua.ToInteger(2);
            lua.SetTop(0);
            obj.RemoveBufferKind(buf_id);            return 0;
        }
        /// <summary>
        /// Argument order is id at index 2, then side at index 3. Swapping them in a script
        /// silently passes the side as the id.
        /// </summary>
        static int RemoveBufferKindSide(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("RemoveBufferKindSide() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int buf_id = lua.ToInteger(2);
            int buf_side = lua.ToInteger(3);
            lua.SetTop(0);
            obj.RemoveBufferKindSide(buf_id, buf_side);            return 0;
        }
        /// <summary>
        /// Takes only self and calls obj.RemoveAllBuffer(). Nothing is returned.
        /// </summary>
        static int RemoveAllBuffer(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("RemoveAllBuffer() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            obj.RemoveAllBuffer();            return 0;
        }
        /// <summary>
        /// Here the side is at index 2, not index 3 as in the ...KindSide wrappers, because no id
        /// comes before it.
        /// </summary>
        static int RemoveAllBufferSide(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("RemoveAllBufferSide() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int buf_side = lua.ToInteger(2);
            lua.SetTop(0);
            obj.RemoveAllBufferSide(buf_side);            return 0;
        }
        /// <summary>
        /// Takes a buffer id at index 2 and returns obj.HaveBufferKind(id) as a boolean.
        /// </summary>
        static int HaveBufferKind(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("HaveBufferKind() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int buf_id = lua.ToInteger(2);
            lua.SetTop(0);
            bool ret = obj.HaveBufferKind(buf_id);
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Reads the id from index 2 and the side from index 3, the same order as
        /// RemoveBufferKindSide, and returns a boolean.
        /// </summary>
        static int HaveBufferKindSide(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("HaveBufferKindSide() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int buf_id = lua.ToInteger(2);
            int buf_side = lua.ToInteger(3);
            lua.SetTop(0);
            bool ret = obj.HaveBufferKindSide(buf_id, buf_side);
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Reads the side from index 2, the same position as in RemoveAllBufferSide, and returns a
        /// boolean.
        /// </summary>
        static int HaveBufferSide(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("HaveBufferSide() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int buf_side = lua.ToInteger(2);
            lua.SetTop(0);
            bool ret = obj.HaveBufferSide(buf_side);
            lua.PushBoolean(ret);            return 1;
        }
        /// <summary>
        /// Takes a name string at index 2. Under the Lua API's ToString rules, a number argument is
        /// converted to its string form.
        /// </summary>
        static int GetAudioClip(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("GetAudioClip() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            string name = (lua.ToString(2));
            lua.SetTop(0);
            UnityEngine.AudioClip ret = obj.GetAudioClip(name);
            // The AudioClip is wrapped under the bind name "UnityEngine.AudioClip", so the value a
            // script receives uses that type's bind table, not this module's.
            UniLuaHelper.Utility.PushInstance(lua, "UnityEngine.AudioClip", ret);            return 1;
        }
        /// <summary>
        /// Passes the string at index 2 to obj.LoadAction and returns nothing.
        /// </summary>
        static int LoadAction(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("LoadAction() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            string action = (lua.ToString(2));
            lua.SetTop(0);
            obj.LoadAction(action);            return 0;
        }
        /// <summary>
        /// Takes only self and returns one wrapped object.
        /// </summary>
        static int DuplicateVisual(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("DuplicateVisual() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            ellania.Battle.Lua.CharacterVisualObject ret = obj.DuplicateVisual();
            // Wrapped under "ellania.Battle.Lua.CharacterVisualObject". The name string must
            // match that type's registered bind table.
            UniLuaHelper.Utility.PushInstance(lua, "ellania.Battle.Lua.CharacterVisualObject", ret);            return 1;
        }
        /// <summary>
        /// Script-facing method named GetInstance. It is separate from
        /// UniLuaHelper.Utility.GetInstance, which the other wrappers use to unwrap character
        /// arguments from the stack.
        /// </summary>
        static int GetInstance(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("GetInstance() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            lua.SetTop(0);
            ellania.Battle.Character ret = obj.GetInstance();
            // Returns the underlying ellania.Battle.Character under its own bind name, which is
            // different from the "ellania.Battle.Lua.Character" wrapper this file exposes.
            UniLuaHelper.Utility.PushInstance(lua, "ellania.Battle.Character", ret);            return 1;
        }
        /// <summary>
        /// Setter only; there is no read branch. Each call assigns the string at index 2, so
        /// obj:idle_animation_name("run") sets the value and returns self.
        /// </summary>
        static int idle_animation_name(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("idle_animation_name() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            string idle_animation_name = (lua.ToString(2));
            // The string is assigned while the stack still holds self at index 1, which the next
            // line keeps.
            obj.idle_animation_name = idle_animation_name;
            // SetTop(1) drops the argument and leaves the self table, and return 1 hands it back.
            // This allows chaining, as in obj:idle_animation_name("a"):damage_animation_name("b").
            lua.SetTop(1);            return 1;
        }
        /// <summary>
        /// Write-only like idle_animation_name. It assigns the string at index 2 and returns self.
        /// </summary>
        static int damage_animation_name(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("damage_animation_name() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            string damage_animation_name = (lua.ToString(2));
            obj.damage_animation_name = damage_animation_name;
            lua.SetTop(1);            return 1;
        }
        /// <summary>
        /// Getter. It reads obj.name on every call, so scripts always see the current value rather
        /// than a copy taken at load time.
        /// </summary>
        static int name(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("name() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            string _name = obj.name;
            lua.SetTop(0);
            lua.PushString(_name);            return 1;
        }
        /// <summary>
        /// Getter for obj.max_hp, pushed as a Lua integer.
        /// </summary>
        static int max_hp(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("max_hp() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _max_hp = obj.max_hp;
            lua.SetTop(0);
            lua.PushInteger(_max_hp);            return 1;
        }
        /// <summary>
        /// Getter for obj.hp, pushed as a Lua integer. Any change made through Damage or Recover is
        /// visible the next time this is called.
        /// </summary>
        static int hp(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("hp() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _hp = obj.hp;
            lua.SetTop(0);
            lua.PushInteger(_hp);            return 1;
        }
        /// <summary>
        /// Getter for obj.power as a Lua integer. Read-only: any arguments after self are ignored.
        /// </summary>
        static int power(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("power() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _power = obj.power;
            lua.SetTop(0);
            lua.PushInteger(_power);            return 1;
        }
        /// <summary>
        /// Getter for obj.defense as a Lua integer.
        /// </summary>
        static int defense(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("defense() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _defense = obj.defense;
            lua.SetTop(0);
            lua.PushInteger(_defense);            return 1;
        }
        /// <summary>
        /// Getter for obj.recovery as a Lua integer.
        /// </summary>
        static int recovery(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("recovery() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _recovery = obj.recovery;
            lua.SetTop(0);
            lua.PushInteger(_recovery);            return 1;
        }
        /// <summary>
        /// Getter for obj.guts as a Lua integer.
        /// </summary>
        static int guts(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("guts() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _guts = obj.guts;
            lua.SetTop(0);
            lua.PushInteger(_guts);            return 1;
        }
        /// <summary>
        /// Getter for obj.skill_level as a Lua integer.
        /// </summary>
        static int skill_level(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("skill_level() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _skill_level = obj.skill_level;
            lua.SetTop(0);
            lua.PushInteger(_skill_level);            return 1;
        }
        /// <summary>
        /// Backs the Lua name "class". The error text says "class()" so that it matches what a
        /// script actually called, not the C# method name.
        /// </summary>
        static int character_class(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("class() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _class = obj.character_class;
            lua.SetTop(0);
            lua.PushInteger(_class);            return 1;
        }
        /// <summary>
        /// Getter for obj.sex as a Lua integer.
        /// </summary>
        static int sex(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("sex() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _sex = obj.sex;
            lua.SetTop(0);
            lua.PushInteger(_sex);            return 1;
        }
        /// <summary>
        /// Getter for obj.group as a Lua integer.
        /// </summary>
        static int group(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("group() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _group = obj.group;
            lua.SetTop(0);
            lua.PushInteger(_group);            return 1;
        }
        /// <summary>
        /// Float getter. PushNumber widens the float to a Lua double, so small binary rounding
        /// differences from the decimal value can appear in scripts. The other rate getters below
        /// share this.
        /// </summary>
        static int send_damage_rate(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("send_damage_rate() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            float _send_damage_rate = obj.send_damage_rate;
            lua.SetTop(0);
            lua.PushNumber(_send_damage_rate);            return 1;
        }
        /// <summary>
        /// Float getter for obj.receive_damage_rate, widened to a double for Lua.
        /// </summary>
        static int receive_damage_rate(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("receive_damage_rate() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            float _receive_damage_rate = obj.receive_damage_rate;
            lua.SetTop(0);
            lua.PushNumber(_receive_damage_rate);            return 1;
        }
        /// <summary>
        /// Float getter for obj.critical_probability_fixed.
        /// </summary>
        static int critical_probability_fixed(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("critical_probability_fixed() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            float _critical_probability_fixed = obj.critical_probability_fixed;
            lua.SetTop(0);
            lua.PushNumber(_critical_probability_fixed);            return 1;
        }
        /// <summary>
        /// Float getter for obj.critical_probability_rate.
        /// </summary>
        static int critical_probability_rate(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("critical_probability_rate() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            float _critical_probability_rate = obj.critical_probability_rate;
            lua.SetTop(0);
            lua.PushNumber(_critical_probability_rate);            return 1;
        }
        /// <summary>
        /// Boolean getter for obj.ignore_block. Read-only, so a script cannot change it through
        /// this module.
        /// </summary>
        static int ignore_block(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("ignore_block() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            bool _ignore_block = obj.ignore_block;
            lua.SetTop(0);
            lua.PushBoolean(_ignore_block);            return 1;
        }
        /// <summary>
        /// Boolean getter for obj.cant_block.
        /// </summary>
        static int cant_block(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("cant_block() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            bool _cant_block = obj.cant_block;
            lua.SetTop(0);
            lua.PushBoolean(_cant_block);            return 1;
        }
        /// <summary>
        /// Boolean getter for obj.cant_cooperation.
        /// </summary>
        static int cant_cooperation(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("cant_cooperation() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            bool _cant_cooperation = obj.cant_cooperation;
            lua.SetTop(0);
            lua.PushBoolean(_cant_cooperation);            return 1;
        }
        /// <summary>
        /// Float getter for obj.cooperation_time_bonus.
        /// </summary>
        static int cooperation_time_bonus(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("cooperation_time_bonus() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            float _cooperation_time_bonus = obj.cooperation_time_bonus;
            lua.SetTop(0);
            lua.PushNumber(_cooperation_time_bonus);            return 1;
        }
        /// <summary>
        /// Float getter for obj.damage_reflection_rate.
        /// </summary>
        static int damage_reflection_rate(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("damage_reflection_rate() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            float _damage_reflection_rate = obj.damage_reflection_rate;
            lua.SetTop(0);
            lua.PushNumber(_damage_reflection_rate);            return 1;
        }
        /// <summary>
        /// Float getter for obj.hp_takeover_rate.
        /// </summary>
        static int hp_takeover_rate(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("hp_takeover_rate() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            float _hp_takeover_rate = obj.hp_takeover_rate;
            lua.SetTop(0);
            lua.PushNumber(_hp_takeover_rate);            return 1;
        }
        /// <summary>
        /// Integer getter for obj.normal_attack_area.
        /// </summary>
        static int normal_attack_area(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("normal_attack_area() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _normal_attack_area = obj.normal_attack_area;
            lua.SetTop(0);
            lua.PushInteger(_normal_attack_area);            return 1;
        }
        /// <summary>
        /// Boolean getter for obj.invincible.
        /// </summary>
        static int invincible(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("invincible() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            bool _invincible = obj.invincible;
            lua.SetTop(0);
            lua.PushBoolean(_invincible);            return 1;
        }
        /// <summary>
        /// Getter and setter in one function. The stack size after self decides which branch runs.
        /// </summary>
        static int armor_point(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("armor_point() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            // GetTop counts self, so obj:armor_point() has a top of 1 and reads the value, while
            // obj:armor_point(5) has a top of 2 and writes it. An explicit nil, as in
            // obj:armor_point(nil), also gives a top of 2 and takes the write path.
            if (lua.GetTop() < 2) {
                int _armor_point = obj.armor_point;
                lua.SetTop(0);
                lua.PushInteger(_armor_point);                return 1;
            }
            // On the write path a non-number reads as 0, so obj:armor_point(nil) sets armor_point
            // to 0.
            int armor_point = lua.ToInteger(2);
            obj.armor_point = armor_point;
            // Returns self rather than the new value, which allows chaining.
            lua.SetTop(1);            return 1;
        }
        /// <summary>
        /// Boolean getter for obj.is_alive.
        /// </summary>
        static int is_alive(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("is_alive() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            bool _is_alive = obj.is_alive;
            lua.SetTop(0);
            lua.PushBoolean(_is_alive);            return 1;
        }
        /// <summary>
        /// String getter for obj.skill_name.
        /// </summary>
        static int skill_name(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("skill_name() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            string _skill_name = obj.skill_name;
            lua.SetTop(0);
            lua.PushString(_skill_name);            return 1;
        }
        /// <summary>
        /// Integer getter for obj.hit_count.
        /// </summary>
        static int hit_count(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("hit_count() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _hit_count = obj.hit_count;
            lua.SetTop(0);
            lua.PushInteger(_hit_count);            return 1;
        }
        /// <summary>
        /// Integer getter for the unit's obj.caltavan_chain.
        /// </summary>
        static int caltavan_chain(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("caltavan_chain() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            int _caltavan_chain = obj.caltavan_chain;
            lua.SetTop(0);
            lua.PushInteger(_caltavan_chain);            return 1;
        }
        /// <summary>
        /// Integer getter. Like the other read-only getters, it ignores arguments after self.
        /// </summary>
        static int party_caltavan_chain(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("party_caltavan_chain() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            // The party's chain value, distinct from the unit's own caltavan_chain.
            int _party_caltavan_chain = obj.party_caltavan_chain;
            lua.SetTop(0);
            lua.PushInteger(_party_caltavan_chain);            return 1;
        }
        /// <summary>
        /// Boolean getter for obj.skill_super_cooperation.
        /// </summary>
        static int skill_super_cooperation(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("skill_super_cooperation() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            bool _skill_super_cooperation = obj.skill_super_cooperation;
            lua.SetTop(0);
            lua.PushBoolean(_skill_super_cooperation);            return 1;
        }
        /// <summary>
        /// Getter and setter chosen by stack size, as in armor_point. The colour is converted by
        /// the UniLuaHelper Color helpers in both directions.
        /// </summary>
        static int characteristic_color(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("characteristic_color() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            // With a top of 1 only self is present, so the colour is read. Any second argument,
            // even nil, selects the write path.
            if (lua.GetTop() < 2) {
                UnityEngine.Color _characteristic_color = (UnityEngine.Color)(obj.characteristic_color);
                lua.SetTop(0);
                // The Lua-side form of the colour is whatever Convert.Color.Push produces.
                // Convert.Color.Get on the write path reads back that same form.
                UniLuaHelper.UnityClasses.Convert.Color.Push(lua, _characteristic_color);                return 1;
            }
            // The colour is converted from the value at index 2 while self is still at index 1,
            // which the SetTop(1) below keeps as the result.
            UnityEngine.Color characteristic_color = UniLuaHelper.UnityClasses.Convert.Color.Get(lua, 2);
            obj.characteristic_color = (UnityEngine.Color)characteristic_color;
            lua.SetTop(1);            return 1;
        }
        /// <summary>
        /// Boolean getter for obj.own_turn, read on each call.
        /// </summary>
        static int own_turn(ILuaState lua) {
            if (!lua.IsTable(1)) {                return lua.L_Error("own_turn() is not static.");            }
            lua.GetField(1, "_this");
            ellania.Battle.Lua.Character obj = (lua.ToObject(-1) as ellania.Battle.Lua.Character);
            lua.Pop(1);
            bool _own_turn = obj.own_turn;
            lua.SetTop(0);
            lua.PushBoolean(_own_turn);            return 1;
        }
    }
}
