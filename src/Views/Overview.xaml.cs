/*
 * Turns clicks in the two overview lists into mediator messages. In the detailed list, ".." goes
 * up and a non-empty folder opens. In the overview list, a scanned item switches to the detailed
 * view and opens, and an unscanned item starts a scan. Double clicks are swallowed.
 */
using System.Windows;
using System.Windows.Input;
using FolderEngine;
using FolderVisualizer.BehaviorPatterns;
using FolderVisualizer.Models;

namespace FolderVisualizer.Views
{
	/// <summary>
	/// Interaction logic for Overview.xaml
	/// </summary>
	public partial class Overview
	{
		public Overview()
		{
			InitializeComponent();

		}

		/// <summary>
		/// Clicking the ".." row goes up to its ParentItem. Any other row changes the folder only
		/// for a non-empty item of type Folder; everything else is ignored.
		/// </summary>
		private void OverViewDetailedListView_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			var originalSource = e.OriginalSource as FrameworkElement;
			// The clicked element's DataContext gives the row; a click outside any row yields no
			// item.
			var item = originalSource?.DataContext as FileSystemItemWithInfoIcon;

			if (item == null) return;

			if (item.FileSystemItem.Name.Equals(".."))
			{
				Mediator.Instance.NotifyColleagues(MediatorMessages.FolderChanged, item.ParentItem);
				return;
			}

			if (item.FileSystemItem.FileSystemItemType != FileSystemItemTypeEnum.Folder ||
			    item.FileSystemItem.Size == 0)
				return;

			Mediator.Instance.NotifyColleagues(MediatorMessages.FolderChanged, item);
		}

		private void OverViewListView_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			var originalSource = e.OriginalSource as FrameworkElement;
			var item = originalSource?.DataContext as FileSystemItem;

			if (item == null) return;

			// FromOverviewToDetailedView is sent before FolderChanged for the same item.
			if (item.GotScanned)
			{
				Mediator.Instance.NotifyColleagues(MediatorMessages.FromOverviewToDetailedView, item);
				Mediator.Instance.NotifyColleagues(MediatorMessages.FolderChanged, item);
			}
			else
			{
				Mediator.Instance.NotifyColleagues(MediatorMessages.StartScanning, item);
			}
		}

		private void OverViewListView_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// Marking the event handled stops it from bubbling to ancestor elements.
			e.Handled = true;
		}

		private void OverViewDetailedListView_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			e.Handled = true;
		}


	}
}
