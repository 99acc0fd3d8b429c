namespace ellania.Scenario
{
	/// <summary>
	/// The kinds of scenario list that the top of the scenario screen offers, in the order of the
	/// type items: the story (シナリオ), information (お知らせ) and packs (パック).
	/// ScenarioMain.select_scenario_type holds one of them as an int.
	/// </summary>
	public enum ScenarioType
	{
		eScenario,
		eInformation,
		ePack,
	}
}
