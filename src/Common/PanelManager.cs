/*
 * Tracks open UI panels in a static stack and opens or closes them through Panel's OnPanelOpened
 * and OnPanelClosed. AddPanel can first close the top panel. It then pushes a stackable panel, or
 * trims the stack back to it if present, and opens it. RemovePanel reopens the panel beneath and
 * pops it. Refresh closes the stacked panels and empties the list; SceneLoadManager calls it
 * before and after each scene load. currentPanel follows the top stackable panel.
 */
using System.Collections.Generic;
using Hopscotch.Common.UI;
using UnityEngine;

namespace Hopscotch.Common
{
    public class PanelManager : MonoBehaviour
    {
        #region Private Data
        private static List<Panel> _panels;
        public static Panel currentPanel;
        #endregion

        static PanelManager()
        {
            _panels = new List<Panel>(GlobalConstants.MAX_PANEL_CAPACITY);
        }

        internal static void AddPanel(IPanel panel)
        {
            if (panel == null)
            {
                return;
            }

            // The cast throws for an IPanel that is not a Panel.
            var panelActual = (Panel) panel;
            var prevPanel = _panels.Count > 0 ? _panels[_panels.Count - 1] : null;

            if (panelActual.CanHidePreviousPanel && prevPanel != null && prevPanel.IsActive())
            {
                prevPanel.OnPanelClosed();
            }

            if (panelActual.IsStackable)
            {
                // Example: with stack [A, B, C], adding stackable B finds index 1, and
                // RemoveRange(1, 2) closes and drops C, leaving B on top without adding it again.
                var index = _panels.FindIndex(panelActual.IsEqual);
                var to = _panels.Count - 1;
                                
                if (index >= 0)
                {
                    RemoveRange(index, to);
                }
                else
                {
                    _panels.Add(panelActual);
                }

                currentPanel = panelActual;
            }

            if (!panelActual.IsActive())
            {
                panelActual.OnPanelOpened();
            }
        }

        internal static void RemovePanel(IPanel panel)
        {
            if (_panels == null || panel == null)
                return;

            var panelActual = (Panel) panel;

            var index = _panels.FindIndex(panelActual.IsEqual);
            
            // Reopens the panel directly below so that closing the top restores the previous
            // screen. Index 0, or -1 when the panel is not found, skips this.
            if (index > 0 && !_panels[index - 1].IsActive())
            {
                _panels[index - 1].OnPanelOpened();
            }

            if (panelActual.IsStackable)
            {
                // A panel missing from the list gives index -1, so currentPanel becomes null.
                currentPanel = index > 0 ? _panels[index - 1] : null;
                _panels.Remove(panelActual);
            }

            // Non-stackable panels are never added to the list, so this close step is the only
            // effect for them.
            if (panelActual.IsActive())
            {
                panelActual.OnPanelClosed();
            }
        }

        /// Remove all panels
        internal static void Refresh()
        {
            foreach (var panel in _panels)
            {
                if (panel.IsActive())
                {
                    panel.OnPanelClosed();
                }
            }

            _panels.Clear();
        }

        /// <summary>
        /// Remove range do not remove first panel
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        private static void RemoveRange(int from, int to)
        {
            // Equal values mean the matched panel is already on top, with nothing above it.
            if (from == to)
                return;

            // Starts after from, so the matched panel stays. Example: from 1, to 3 closes indexes
            // 2 and 3 and removes 2 items.
            for (int i = from + 1; i <= to; i++)
            {
                if (_panels[i].IsActive())
                {
                    _panels[i].OnPanelClosed();
                }
            }

            _panels.RemoveRange(from + 1, to - from);
        }
    }
}
