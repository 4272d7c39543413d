/*
 * Holds the state of one opened project: its name and path, the variable tags read for it, the
 * tree nodes they are shown under, and two loaded flags.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace TagView
{
    public class cProject
    {
        // Variable Tags
        public List<cVariableDbfTag> VariableDbfTags = new List<cVariableDbfTag>();
        public TreeNode VariableTagRoot;
        public TreeNode PageRootNode;

        /// <summary>
        /// Both flags start false and are only read and written by other code.
        /// </summary>
        public bool bVariableDbfTagsAreAlreadyLoaded;
        public bool bPgDynObjTagsAreAlreadyLoaded;

        // Variable data
        public string sProjectName;
        public string sProjectPath;

        public cProject(string sName, string sPath)
        {
            sProjectName = sName;
            sProjectPath = sPath;
        }
    }
}
