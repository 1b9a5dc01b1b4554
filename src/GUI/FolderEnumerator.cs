using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using Ethos.Acquisition;

namespace Ethos.GUI
{
/*!	Provides the ability to iterate through the FolderAcquisitionInfo objects held in a TreeView. */
public class FolderEnumerator : IEnumerator {
  private IList<FolderAcquisitionInfo> theDirs;
  private int dirsIndex;
  private TreeView theView;
  private FolderAcquisitionInfo currentFolder;
  
  public FolderEnumerator(TreeView iView) {
    theView = iView;
    theDirs = new List<FolderAcquisitionInfo>();
    dirsIndex = 0;
    // The constructor already runs Reset, so the list is filled from the tree at creation, not
    // lazily on the first MoveNext.
    Reset();
  }

  /*! Recursively scan through the TreeView nodes, and build a list of folders to acquire. Note that all folders in ALL nodes
   that have an acquisition type set will be included in the list - not just the selected ones */
  private void scanTreeNodes(TreeNodeCollection nodes, ref IList<FolderAcquisitionInfo> dirs) {
    foreach(TreeNode node in nodes) {
      // Untagged nodes are skipped along with their whole subtree, so tagged folders under an
      // untagged parent are never collected.
      if(node.Tag != null) {
        // Every tag is cast to FolderAcquisitionInfo, so a tag of any other type throws
        // InvalidCastException.
        if(((FolderAcquisitionInfo)(node.Tag)).AcquisitionType != FolderAcquisitionInfo.ACQ_NONE) {
          dirs.Add(((FolderAcquisitionInfo)(node.Tag)));
        }
        if(node.Nodes.Count > 0) { scanTreeNodes(node.Nodes, ref dirs); } //Recurse
      }
    }
  }


  public void Reset() {
    dirsIndex = 0;
    theDirs.Clear();
    scanTreeNodes(theView.Nodes, ref theDirs);
  }

  public bool MoveNext() {
    if(dirsIndex < theDirs.Count) {
      // Current keeps the last folder after MoveNext returns false, and is null before the first
      // call.
      currentFolder = theDirs[dirsIndex];
      dirsIndex = dirsIndex + 1;
      return true;
    }
    return false;
  }

  public FolderAcquisitionInfo Current {
    get {return currentFolder; }
  }

  Object IEnumerator.Current {
    get { return Current; }
  }
}
}
