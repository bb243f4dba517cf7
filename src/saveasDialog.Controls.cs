/*
 * Declares the control fields of the saveasDialog form, which InitializeComponent creates, lays
 * out and wires to handlers.
 */
namespace CopyBom
{
    using NXOpen;
    using NXOpen.UF;
    using NXOpenUI;
    using System.Windows.Forms;

    public partial class saveasDialog : Form
    {
        private ColumnHeader prePartNo;
        private ColumnHeader prePartName;
        private ColumnHeader partNo;
        private ColumnHeader partName;
        /// <summary>
        /// Hidden text box that beginEdit moves over a list cell for in-place editing.
        /// </summary>
        private TextBox editTextBox;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label3;
        private Label label1;
        private ColumnHeader partDesc;
        /// <summary>
        /// Column order sets the sub-item indices the code uses: 0 index, 1 and 2 original number
        /// and name, 3 new number, 4 new name, 5 description.
        /// </summary>
        private ListView partList;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button StandpartnoBTN;
        private Button XApartnoBTN;
		private TextBox IdText;
		private ColumnHeader index;
		private TextBox NameText;
        private Button LpartnoBTN;
		private Button oldName_btn;
		private FlowLayoutPanel flowLayoutPanel2;
		private CheckBox replaceAllPart_chk;
		private Button save_btn;
		/// <summary>
		/// Fires 200 ms after it is restarted and recomputes the generated numbers.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
        private CheckBox saveSubPart_chk;
        private Button clearDesc_btn;
        private Button jsId_btn;
        private Button preEndFixBtn;
        private Button PriratorBtn;
        private Panel panel1;
        /// <summary>
        /// Read-only, and clicking it opens folder selection.
        /// </summary>
        private TextBox DirBox;
    }
}
