using UnityEngine;

namespace ellania.Scenario
{
	/**
	 * シナリオ基礎データ
	 */
	public class ScenarioData
	{
		public ScenarioTypeData[] scenario;		//	シナリオ種類

	}

	/**
	 * シナリオ基礎データ
	 */
	public class ScenarioTypeData
	{
		public string title;					//	タイトル
		public SectionData[] section;			//	章
	}
	
	/**
	 * 章
	 */
	public class SectionData
	{
		public string title;					//	タイトル
		public bool is_clear;					//	クリアしているかどうか
		public ChapterData[] chapter;			//	部
	}
	
	/**
	 * 部
	 */
	public class ChapterData
	{
		public string title;					//	タイトル
		public bool is_clear;					//	クリアしているかどうか
		public DramaData[] drama;				//	話
	}
	
	/**
	 * 話
	 */
	public class DramaData
	{
		public string title;					//	タイトル
		public bool is_clear;					//	クリアしているかどうか
		/// <summary>
		/// A single drama entry can hold several drama ids.
		/// </summary>
		public int[] drama_id;					//	話ID
	}
	



}
