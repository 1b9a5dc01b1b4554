using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;


namespace Ethos.GUI
{
/*!	Provides the ability to iterate through the FolderAcquisitionInfo objects held in a TreeView */
	public class BrowseViewWrapper : IEnumerable {
		private TreeView browseView;
		public BrowseViewWrapper(TreeView iView){
			browseView = iView;
		}

		/// <summary>
		/// Each enumeration builds a fresh FolderEnumerator, which rescans the tree, so nodes added
		/// or retagged since the last loop are picked up.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return new FolderEnumerator(browseView);
		}
	}
}
