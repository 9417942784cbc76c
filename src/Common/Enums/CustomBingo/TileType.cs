/*
 * Kinds of bingo tile content: none, a sprite, or text.
 */
namespace Hopscotch.Common.Enums.CustomBingo {
    public enum TileType
    {
        None,
        Sprite,
        Text
    }
}
