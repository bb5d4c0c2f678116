/*
 * Declares the fields behind a C1 ribbon form: docking tabs, split containers, FlexGrid tables,
 * context menus with their menu items, an image list, and helper objects. It also releases them on
 * disposal. The class is partial, so every declaration of this class shares these fields. The
 * form's grids, tab pages and menu items are reached through them. Dispose frees the component
 * container first and then hands off to the base form, which disposes the form and its child
 * controls.
 */
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid.Util;
using System.Data.SQLite;
using System.Data.SqlClient;


namespace NorlaLin
{
    public partial class frmCost_LineInfo : C1.Win.C1Ribbon.C1RibbonForm, PublicZcInterface, PublicInterface, PublicInterfaceTjb, InterfaceTest
    {
        /// <summary>
        /// Holds non-visual components such as the image list and command holder, so disposing this
        /// one container disposes all of them together. It stays null if nothing was ever added,
        /// which is why Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public, unlike most fields here, so code outside the form can read the images or swap
        /// this list.
        /// </summary>
        public System.Windows.Forms.ImageList imageList1;
        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        private System.Windows.Forms.ContextMenuStrip tzCms;
        private System.Windows.Forms.ToolStripMenuItem addItem;
        private System.Windows.Forms.ToolStripMenuItem deleteItem;
        private C1.Win.C1Command.C1DockingTab xltzTab;
        private C1.Win.C1Command.C1DockingTabPage jbcs;
        private C1.Win.C1Command.C1DockingTabPage xltz;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel2;
        private C1.Win.C1FlexGrid.C1FlexGrid xltzTable;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel3;
        private C1.Win.C1Command.C1DockingTab c1DockingTab2;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage4;
        private C1.Win.C1FlexGrid.C1FlexGrid dxxxTable;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage5;
        private C1.Win.C1FlexGrid.C1FlexGrid blxTable;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage6;
        private C1.Win.C1FlexGrid.C1FlexGrid glTable;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage7;
        private C1.Win.C1FlexGrid.C1FlexGrid kyTable;
        private C1.Win.C1Command.C1DockingTabPage zjlr;
        private C1.Win.C1Command.C1DockingTab c1DockingTab3;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage8;
        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1Command.C1DockingTabPage t2;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage10;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer2;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel4;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel5;
        private C1.Win.C1FlexGrid.C1FlexGrid dxTable;
        private C1.Win.C1FlexGrid.C1FlexGrid ysTable;
        private C1.Win.C1FlexGrid.C1FlexGrid tfTable;
        private C1.Win.C1FlexGrid.C1FlexGrid zjData;
        private C1.Win.C1FlexGrid.C1FlexGrid zjhlb;
        private C1.Win.C1FlexGrid.C1FlexGrid zjCatalog;
        private System.Windows.Forms.ContextMenuStrip zjCms;
        private System.Windows.Forms.ToolStripMenuItem insertZj;
        private System.Windows.Forms.ToolStripMenuItem deleteZj;
        private System.Windows.Forms.ContextMenuStrip zcCms;
        private System.Windows.Forms.ContextMenuStrip tzzmCms;
        private System.Windows.Forms.ToolStripMenuItem insertZm;
        private System.Windows.Forms.ContextMenuStrip baseInfoCms;
        private System.Windows.Forms.ToolStripMenuItem deleteZm;
        private System.Windows.Forms.ToolStripMenuItem bfInsert;
        private System.Windows.Forms.ToolStripMenuItem bfDelete;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage9;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer3;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel6;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel7;
        private C1.Win.C1FlexGrid.C1FlexGrid bpTable;
        private C1.Win.C1FlexGrid.C1FlexGrid ydTable;
        private System.Windows.Forms.ToolStripMenuItem deleteZc;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem addZc;
        private System.Windows.Forms.ToolStripMenuItem addkb;
        private System.Windows.Forms.ToolStripMenuItem addtoDb;
        private C1.Win.C1Command.C1DockingTabPage kyjs;
        private C1.Win.C1FlexGrid.C1FlexGrid pwKyJs;
        private C1.Win.C1Command.C1DockingTabPage gttf;
        private C1.Win.C1FlexGrid.C1FlexGrid gtgrid;
        private System.Windows.Forms.ContextMenuStrip gtCms;
        private System.Windows.Forms.ToolStripMenuItem addgt;
        private System.Windows.Forms.ToolStripMenuItem delgt;
        /// <summary>
        /// Public field, so code holding the form can reach or replace this object directly.
        /// </summary>
        public GridOperation go;
        /// <summary>
        /// Public for the same reason as the field above, so outside code can use or reset this
        /// ComputeTJB instance.
        /// </summary>
        public ComputeTJB comtjb;
        private C1.Win.C1FlexGrid.C1FlexGrid gridcol;
        /// <summary>
        /// Stored as a byte, so the index can only take values from 0 through 255.
        /// </summary>
        private byte m_bytDbIndex;
        private frmCost_tj_fybfl fl;
        private frmSelect fs;
        private LibComputeTJB.Calculater ca;
        /// <summary>
        /// Starts at 0 like any unassigned int field, so 0 is indistinguishable from a row that was
        /// explicitly stored as 0.
        /// </summary>
        private int prRow;

        /// <summary>
        /// A true argument means Dispose() was called directly, so managed components may be freed.
        /// A false argument comes from finalization, when those objects may already be collected
        /// and must not be touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Skips the container when it was never created, avoiding a null dereference on forms
            // without non-visual components.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs in both paths so the form's own handle and its child controls are always
            // released, even when the container was null or disposing was false.
            base.Dispose(disposing);
        }
    }
}
