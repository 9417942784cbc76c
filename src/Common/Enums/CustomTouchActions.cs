/*
 * The two custom touch gestures: pinch zoom and pinch move.
 */
namespace Hopscotch.Common.Enums {
    public enum CustomTouchActions
    {
        PinchZoom,
        PinchMove
    }
}
