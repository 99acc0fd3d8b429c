/*
 * Decides whether a party may sortie in a restricted battle. Types outside NONE..MAX and null
 * arrays count as unrestricted and pass at once. Otherwise the member card ids are resolved into
 * character base ids in the static member_list_. Then one check per restriction type reads that
 * list. Because the list is shared and refilled on every restricted call, each check sees only the
 * party of the latest call.
 */
using System.Collections.Generic;

namespace ellania
{
	public static class LimitBattleUtility
	{
		public enum LimitBattleType
		{
			NONE = 0,	// なし
			CHARA = 	1,	// キャラ指定
			JOB	  = 2,	// ジョブ指定
			GENDER	= 3,	// 性別
			ACADEMY	= 4,	// 学園指定
			COST	 =5,	// コスト
			COUNT = 6,	// キャラの数
			MAX	  = 7,
		}

		private static List<long> member_list_ = new List<long>();

		// バトル出撃が可能か取得
		public static bool IsBattleSortieOK(LimitBattleType in_type, int in_id, long[] in_member_list)
		{
			bool result = IsBattleSortieOK(in_type, new int[]{in_id}, in_member_list);
			return result;
		}

		// バトル出撃が可能か取得
		public static bool IsBattleSortieOK(LimitBattleType in_type, int[] in_id, long[] in_member_list)
		{
			bool is_sortie_ok = true;

			if(IsLimitBattle(in_type, in_id, in_member_list) == false) { return is_sortie_ok; }	// 制限バトルでなければ即終了

			SetMemberCardList(in_member_list);	// メンバーのキャラリストを更新

			switch(in_type)
			{
			case LimitBattleType.CHARA:
			  // Only the character restriction uses the whole id array; every other type reads
			  // just its first element.
			  is_sortie_ok = IsChara(in_id); break;
			case LimitBattleType.JOB:
				is_sortie_ok = IsJob(in_id[0]); break;
			case LimitBattleType.GENDER:
				is_sortie_ok = IsGender(in_id[0]); break;
			case LimitBattleType.ACADEMY:
				is_sortie_ok = IsAcademy(in_id[0]); break;
			case LimitBattleType.COST:
				is_sortie_ok = IsCost(in_id[0]); break;
			case LimitBattleType.COUNT:
				is_sortie_ok = IsCount(in_id[0]); break;
			}

			return is_sortie_ok;
		}

		// 出撃制限バトルかどうかを取得
		static private bool IsLimitBattle(LimitBattleType in_type, int[] in_id, long[] in_member_list)
		{
			// 無効
			if(in_type <= LimitBattleType.NONE) { return false; }
			if(in_type >= LimitBattleType.MAX) { return false; }

			// バトルnullチェック
			if(in_id == null) { return false; }
			if(in_member_list == null) { return false; }


			// 出撃制限バトル
			return true;
		}

		// メンバーのキャラリストを更新
		private static void SetMemberCardList(long[] in_member_list)
		{
			member_list_.Clear();

			foreach(var member in in_member_list)
			{
				foreach(var card_id in GameSystem.instance.game_data.card_list_)
				{
					// Each party id is looked up in the owned card list and adds that card's base
					// id; ids matching no card add nothing.
					if(member != card_id.card_id){ continue; }		// 想定IDと違ったら処理を飛ばす
					if(member == -1) { continue; }		// 想定IDが設定されていなければ処理を飛ばす
					member_list_.Add(card_id.base_id);
				}
			}
		}

		// キャラ指定されているか
		private static bool IsChara(int[] in_chara)
		{
			foreach(var chara_value in member_list_)
			{
				bool found = false;
				foreach(var chara in in_chara)
				{
					// Every member must be among the allowed ids: with allowed {3,5} and members
					// {3,7}, member 7 is not found and the result is false. An empty party passes.
					if(chara_value == chara){ found = true; }
				}
				if(!found){ return false; }
			}

			return true;
		}

		// ジョブ指定
		private static bool IsJob(int in_job)
		{
			foreach(int member in member_list_)
			{
				CharacterBase base_character = GameSystem.master_storage.getCharacter(member);
				if(base_character.job_type != in_job){ return false; }
			}

			return true;
		}

		// 性別指定
		private static bool IsGender(int in_gender)
		{
			if(in_gender == 2) { return true; }//全て

			foreach(int member in member_list_)
			{
				CharacterBase base_character = GameSystem.master_storage.getCharacter(member);
				if(base_character.gender != in_gender){ return false; }
			}

			return true;
		}

		// 学園指定
		private static bool IsAcademy(int in_academy)
		{
			if(in_academy == 0) { return true; }	// all

			foreach(int member in member_list_)
			{
				// member_list_ holds base ids, so this loop matches them against each card's
				// base id.
				foreach(var card in GameSystem.instance.game_data.card_list_)
				{
					if(card.base_id != member){ continue; }
					int type = GameSystem.master_storage.getCharacter(card.base_id).legion;
					// A legion of 5 ends the search for that member, so it passes whatever academy
					// is required.
					if(type == 5) break;			// フリー
					if(type != in_academy){ return false; }
				}
			}

			return true;
		}

		// コスト指定
		private static bool IsCost(int in_cost)
		{
			int total = 0;

			foreach(int member in member_list_)
			{
				CharacterBase base_character = GameSystem.master_storage.getCharacter(member);
				total += base_character.cost;
			}

			// The total may equal the limit: members costing 4 and 6 pass a limit of 10 but fail a
			// limit of 9.
			if(total > in_cost) { return false; }
			
			return true;
		}

		// キャラの数指定
		private static bool IsCount(int in_count)
		{
			// At most in_count resolved members are allowed; ids that matched no card are not
			// counted.
			if(member_list_.Count > in_count) { return false; }
		
			return true;
		}
	}
}
