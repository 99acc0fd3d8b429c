/*
 * Binds each CharacterBuffer in a two-dimensional list layout to its row by passing it to
 * CharacterBufferListItem.Set.
 */
namespace ellania.Battle
{
    // キャラクターバッファリストのレイアウト.
    public class CharacterBufferListLayout : ListLayout2D<CharacterBufferListItem,CharacterBuffer>
    {

        // セットデータ.
        public override void SetData(CharacterBufferListItem component, CharacterBuffer data)
        {
            component.Set(data);
        }
    }
}
