/*
 * Tells apart the client-side player and a network player.
 */
namespace Hopscotch.Common.Enums {
    public enum Players
    {
        ClientPlayer,
        NetworkPlayer
    }
}
