
/*
 * Holds a training result; before_data and after_data start as new CardData objects rather than
 * null.
 */
namespace ellania.Training {
	public class TrainingResultData {
		public int					material_count;
		public sbyte				result;
		public QuestShowInfo		open_character_quest;
		public CardData				before_data	= new CardData();
		public CardData				after_data	= new CardData();
	}
}
