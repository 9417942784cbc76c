/*
 * Base class for screen panels. Opening and closing show or hide the root object. Two serialized
 * flags say whether a panel hides the previous one and whether it can be stacked, and subclasses
 * must handle Android back and the back button.
 */
using UnityEngine;

using System.Collections.Generic;
using Hopscotch.Common.Audio;

namespace Hopscotch.Common.UI
{
	public abstract class Panel : MonoBehaviour, IPanel
	{
		[SerializeField] protected bool _shouldHidePreviousPanel = true;
		[SerializeField] protected bool _isStackable = true;
		[SerializeField] protected GameObject _panelRoot;
		
		[SerializeField] private List<Panel> _backBtnPanelStoppers = new List<Panel>();
		private PanelManager _panelManager;

		public abstract void OnAndroidBack();

		public abstract void OnBackClicked();

		public bool CanHidePreviousPanel => _shouldHidePreviousPanel;

		public bool IsStackable => _isStackable;

		public virtual void OnPanelClosed()
		{
			_panelRoot?.SetActive(false);
		}

		public virtual void OnPanelOpened()
		{
			_panelRoot?.SetActive(true);
		}

		protected internal bool IsEqual(Panel panel)
		{
			if (panel == null) return false;
			// Compares instance IDs, so only the very same component counts as equal.
			return panel.GetInstanceID() == GetInstanceID();
		}

		internal bool IsActive()
		{
			// activeSelf reads only the root's own flag, so a root under an inactive parent still
			// counts as active.
			return _panelRoot != null && _panelRoot.activeSelf;
		}

		protected bool AllowBackButton()
		{
			// A missing or hidden root never allows the back button.
			if (!IsActive())
			{
				return false;
			}

			foreach (var panel in _backBtnPanelStoppers)
			{
				if (panel != null && panel.IsActive())
				{
					return false;
				}
			}

			return true;
		}

		protected virtual void PlayMenuNavigationSound()
		{
			// Plays the "MenuNavigation" clip on the "Common" source; if no AudioManager is
			// available, no sound plays.
			ManagerFactory.Get<AudioManager>()?.Play(AudioConstants.COMMON_SOURCE, AudioConstants.MENU_NAVIGATION, null, 0f);
		}
	}
}
