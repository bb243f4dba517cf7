/*
 * Lets the user pick a default PDM folder from the NX Manager folder tree, and reads back the
 * current default container path. The tree loads lazily. Each folder node carries its folder Tag
 * and a "..." placeholder child so it shows an expander. Expanding a node replaces its children
 * with real subfolders, and their names are fetched only when drawn. selectPath holds a chain of
 * folder Tags that Shown walks to preselect a node, and OK rebuilds it from the chosen node before
 * setting the default folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NXOpen;
using NXOpen.UF;
using System.Runtime.InteropServices;

namespace CopyBom
{
    public partial class TcFoldersDialog : Form
    {
        /// <summary>
        /// Holds the path text in one of two forms: '/'-joined after the native query, or userID
        /// followed by ':'-prefixed folder names after OK.
        /// </summary>
        private string selectPathStr;
        private UFUgmgr ugmgr;
        private TreeNode rootNode;
        private System.Collections.Generic.List<Tag> selectPath;
        /// <summary>
        /// Holds the first name returned by the native query, used as the leading part of the path
        /// set on OK.
        /// </summary>
        private string userID;

        [DllImport("libsyss.dll", EntryPoint = "?SM_free@@YAXPEAX@Z", CallingConvention = CallingConvention.StdCall)]
        private static extern void SM_free(IntPtr ptr);

        [DllImport("libugmr.dll", EntryPoint = "?UGMGR_ask_default_container@@YAIXZ", CallingConvention = CallingConvention.StdCall)]
        private static extern Tag UGMGR_ask_default_container();

        [DllImport("libugmr.dll", EntryPoint = "?UGMGR_ask_default_container_details@@YAXPEAHPEAPEAIPEAPEAPEAD@Z", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe void UGMGR_ask_default_container_details(int* folderNum, Tag** folderTags, char*** folderNames);

        /// <summary>
        /// Reads the default container as parallel arrays of folder Tags and names, rebuilding
        /// selectPath and selectPathStr. It then frees each name string and both arrays through
        /// SM_free. For names A, B, C the string becomes A/B/C.
        /// </summary>
        private unsafe void UGMGR_ask_default_container_details()
        {
                selectPath.Clear();
                selectPathStr = "";
                int folderNum = 0;
                Tag* folderTags = null;
                char** folderNames = null;

                UGMGR_ask_default_container_details(&folderNum, &folderTags, &folderNames);

                // Reads the first name before the loop frees that string.
                userID = Marshal.PtrToStringAnsi((IntPtr)(*folderNames));
                for (int i = 0; i < folderNum; i++)
                {
                    string name2 = Marshal.PtrToStringAnsi((IntPtr)(folderNames[i]));

                    selectPath.Add(folderTags[i]);
                    if (i == (folderNum - 1))
                        selectPathStr += name2;
                    else
                        selectPathStr = selectPathStr + name2 + '/';
                    SM_free((IntPtr)(folderNames[i]));
                }

                SM_free((IntPtr)folderTags);
                SM_free((IntPtr)folderNames);
        }

        /// <summary>
        /// Builds the Home root from the manager's root folder Tag, with a placeholder child so it
        /// can expand. Relies on Program.theUfSession.
        /// </summary>
        public TcFoldersDialog()
        {
            ugmgr = Program.theUfSession.Ugmgr;

            rootNode = new TreeNode("Home");
            selectPath = new System.Collections.Generic.List<Tag>();
            userID = null;


            InitializeComponent();


            // Image 0 is the "home" image in the designer's image list.
            rootNode.ImageIndex = 0;
            rootNode.SelectedImageIndex = 0;

            Tag rootTag = new Tag();
            ugmgr.AskRootFolder(ref rootTag);
            rootNode.Tag = rootTag;
            rootNode.Nodes.Add("...");
            TcFolderTree.Nodes.Add(rootNode);
        }

        /// <summary>
        /// Shows the dialog modally, then returns the container path read after it closes.
        /// </summary>
        public string selectDefaultFolder()
        {
            ShowDialog();
            return getDefaultContainer();
        }

        public string getDefaultContainer()
        {


            UGMGR_ask_default_container_details();




            return selectPathStr;
        }

        /// <summary>
        /// Walks selectPath from index 1, treating index 0 as the root node. At each step it
        /// expands the parent and descends into the child with the matching Tag. It stops at the
        /// first Tag not found and selects the deepest node reached.
        /// </summary>
        private void TcFoldersDialog_Shown(object sender, EventArgs e)
        {
            try
            {
                // Expand raises AfterExpand only on a collapsed node, so the root is collapsed
                // first to force a reload.
                if (rootNode.IsExpanded)
                    rootNode.Collapse();

                TreeNode parentNode = rootNode;
                Boolean notFound = true;
                for (int i = 1; i < selectPath.Count; i++)
                {
                    Tag ttag = selectPath[i];

                    // AfterExpand runs during this call, so the children exist before the search
                    // below.
                    parentNode.Expand();
                    notFound = true;
                    foreach (TreeNode tn in parentNode.Nodes)
                    {
                        if ((Tag)tn.Tag == ttag)
                        {
                            parentNode = tn;
                            notFound = false;
                            break;
                        }
                    }
                    if (notFound)
                    {
                        break;
                    }
                }
                TcFolderTree.SelectedNode = parentNode;
                TcFolderTree.Focus();
            }
            catch (Exception ex)
            {
                Bom2.BomMessage.printMessage(ex.Message);
                Bom2.BomMessage.printMessage(ex.Source);
                Bom2.BomMessage.printMessage(ex.StackTrace);
            }

        }

        /// <summary>
        /// Rereads the folder contents on every expansion and skips objects that are not folders.
        /// Each new node gets the text "_" for DrawNode to replace, plus its own placeholder.
        /// Insert(0) leaves the nodes in reverse of the listed order.
        /// </summary>
        private void TcFolderTree_AfterExpand(object sender, TreeViewEventArgs e)
        {
            TcFolderTree.BeginUpdate();
            try
            {
                if (e.Node == null) return;

                Tag parenttag = (Tag)e.Node.Tag;
                e.Node.Nodes.Clear();

                int subCount;
                Tag[] subTags;
                ugmgr.ListFolderContents(parenttag, out subCount, out subTags);

                TreeNode tempsubTn;
                UFUgmgr.ObjectType tempType;
                foreach (Tag t in subTags)
                {
                    ugmgr.AskObjectType(t, out tempType);
                    if (tempType == UFUgmgr.ObjectType.FOLDER)
                    {
                        tempsubTn = new TreeNode("_");
                        tempsubTn.Tag = t;
                        tempsubTn.Nodes.Add("...");
                        e.Node.Nodes.Insert(0, tempsubTn);
                    }
                }

                if (e.Node != rootNode)
                {
                    // Image 2 marks an expanded folder, and the root keeps its home image.
                    e.Node.ImageIndex = 2;
                    e.Node.SelectedImageIndex = 2;
                }
            }
            catch (Exception ex)
            {
                Bom2.BomMessage.printMessage(ex.Message);
                Bom2.BomMessage.printMessage(ex.Source);
                Bom2.BomMessage.printMessage(ex.StackTrace);
            }
            // Runs after a caught exception too.
            TcFolderTree.EndUpdate();
        }

        /// <summary>
        /// Builds the path from the selected node up to the root and sets it as the default folder.
        /// For B under A the path is userID:A:B. With nothing selected, the dialog stays open.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {

            selectPath.Clear();

            TreeNode node = TcFolderTree.SelectedNode;

            if (node == null) return;
            // For the root the loop adds nothing, so the path is just userID.
            if (node == rootNode)
            {
                NXOpen.Session.GetSession().PdmSession.SetDefaultFolder(userID);
            }
            selectPathStr = "";
            while (node != rootNode)
            {
                selectPath.Insert(0, (Tag)node.Tag);
                selectPathStr =':' + node.Text+ selectPathStr;
                node = node.Parent;
            }
            selectPathStr = userID + selectPathStr;
            NXOpen.Session.GetSession().PdmSession.SetDefaultFolder(selectPathStr);
            Close();
        }

        /// <summary>
        /// Restores the placeholder so the next showing reloads the tree from the manager.
        /// </summary>
        private void TcFoldersDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            rootNode.Nodes.Clear();
            rootNode.Nodes.Add("...");
        }

        /// <summary>
        /// Fetches a folder's real name the first time its node is drawn. This event is raised
        /// because the tree uses OwnerDrawText.
        /// </summary>
        private void TcFolderTree_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            TreeNode tempNode = e.Node;
            if (tempNode.Text == "_")
            {
                string tempName;
                ugmgr.AskFolderName((Tag)tempNode.Tag, out tempName);
                tempNode.Text = tempName;
            }
            e.DrawDefault = true;
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            TreeNode tempNode = TcFolderTree.SelectedNode;
            if (tempNode == null) return;
            // Placeholder "..." nodes have no Tag.
            if (tempNode.Tag == null) return;

            NewFolderDialog tempDialog = new NewFolderDialog();
            // Expands the node first so its subfolders are loaded before NewFolderDialog receives
            // it.
            if (!(tempNode.IsExpanded))
                tempNode.Expand();
            tempDialog.showNewFolder(tempNode);
        }
    }
}
