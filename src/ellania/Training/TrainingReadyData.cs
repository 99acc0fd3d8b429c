/*
 * Plain holder for experience values, with public fields and no logic.
 */
namespace ellania.Training
{
	public class TrainingReadyData
	{
		public int get_experience;
		public int exp_before_;
		public int exp_after_;
	}
}
