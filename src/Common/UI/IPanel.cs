/*
 * A panel that PanelManager can add and remove; PanelManager casts it to Panel.
 */
namespace Hopscotch.Common.UI
{
    public interface IPanel
    {
    }
}
