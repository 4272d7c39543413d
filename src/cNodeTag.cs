/*
 * Payload stored in TreeNode.Tag by the database loaders, recording what each node stands for.
 * NodeType holds one of the NODETYPE constants. Project and VariableDbfTag refer to the owning
 * project and the tag record, and any field a constructor does not take stays null. The loaders
 * give the root only a type, project, folder and page nodes a project, and tag nodes both.
 */
using System.Windows.Forms;

namespace TagView
{
    public class cNodeTag
    {
        public const int NODETYPE_UNKNOWN = 0;
        public const int NODETYPE_ROOT = 1;
        public const int NODETYPE_PROJECT = 2;
        public const int NODETYPE_VARIABLETAG_ROOT = 3;
        public const int NODETYPE_PAGE_ROOT = 4;
        public const int NODETYPE_VARIABLETAG = 5;
        public const int NODETYPE_PAGE = 6;
        /// <summary>
        /// Given to tag nodes created under a page. Tag nodes under the Variable Tags folder get
        /// NODETYPE_VARIABLETAG instead, and both kinds carry a cVariableDbfTag.
        /// </summary>
        public const int NODETYPE_PAGE_VARIABLETAG = 7;

        public int NodeType;

        public cProject Project;
        public cVariableDbfTag VariableDbfTag;

        //*****************************************************************************************
        public cNodeTag(int iNodeType)
        {
            this.NodeType = iNodeType;
        }

        //*****************************************************************************************
        public cNodeTag(int iNodeType, cProject pProject)
        {
            this.NodeType = iNodeType;
            this.Project = pProject;
        }

        //*****************************************************************************************
        public cNodeTag(int iNodeType, cVariableDbfTag pVariableDbfTag)
        {
            this.NodeType = iNodeType;
            this.VariableDbfTag = pVariableDbfTag;
        }

        //*****************************************************************************************
        public cNodeTag(int iNodeType, cProject pProject, cVariableDbfTag pVariableDbfTag)
        {
            this.NodeType = iNodeType;
            this.Project = pProject;
            this.VariableDbfTag = pVariableDbfTag;
        }
        
    }
}
