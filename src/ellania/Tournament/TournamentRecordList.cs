namespace ellania.Tournament
{
    //-- Class --//

    /// <summary>
    /// トーナメントスクロールリスト
    /// </summary>
    public class TournamentRecordList : BaseList<TournamentRecord>
    {
    }
}
