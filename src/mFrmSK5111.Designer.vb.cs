/*
 * Builds the report window with two read-only grids; on Load it reads the XML data file into the
 * shared DataSet, fills the period slots, builds the keyed Main and Total tables, feeds each
 * URIALL row to subRowData_Syori_Main with 0 and to subRowData_Syori_Total, feeds each TOT1 row to
 * subRowData_Syori_Main with 1, then binds the grids. State passes only through the statics of
 * ModSK5111A_Main, so the tables must exist before the row loops run.
 */
namespace SK5111 {
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Microsoft.VisualBasic.CompilerServices;


    public partial class mFrmSK5111 : System.Windows.Forms.Form {

        private DataGridView dgvMain;
        private DataGridView dgvTotal;

        public mFrmSK5111() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            this.dgvMain = new DataGridView();
            this.dgvTotal = new DataGridView();
            this.dgvMain.Dock = DockStyle.Fill;
            this.dgvMain.ReadOnly = true;
            this.dgvTotal.Dock = DockStyle.Bottom;
            this.dgvTotal.Height = 200;
            this.dgvTotal.ReadOnly = true;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.dgvMain);
            this.Controls.Add(this.dgvTotal);
            this.Text = "SK5111";
            this.Load += new EventHandler(this.mFrmSK5111_Load);
        }

        /// <summary>
        /// Reads the data file, adds every sales row into gdtbMain and gdtbTotal and every
        /// inventory row into gdtbMain, and shows both tables.
        /// </summary>
        private void mFrmSK5111_Load(object sender, EventArgs e) {
            ModSK5111A_Main.gdsData = new DataSet();
            ModSK5111A_Main.gdsData.ReadXml(ModSK5111A_Main.gstrDataFile);

            // The array is renewed so that slots from an earlier Load do not carry over; a slot
            // with no HINKUBN row stays 0/0, and an NO outside 0 to 10 throws.
            ModSK5111A_Main.gHINKUBN = new ModSK5111A_Main.HINKUBN[11];
            foreach (DataRow row in ModSK5111A_Main.gFncRows取得("HINKUBN")) {
                int intNO = Conversions.ToInteger(row["NO"]);
                ModSK5111A_Main.gHINKUBN[intNO].intVALUE1 = Conversions.ToInteger(row["VALUE1"]);
                ModSK5111A_Main.gHINKUBN[intNO].intVALUE2 = Conversions.ToInteger(row["VALUE2"]);
            }

            ModSK5111A_Main.gdtbMain = new DataTable("Main");
            // The three-column key lets Rows.Find reach a row by store, category and department.
            ModSK5111A_Main.gdtbMain.PrimaryKey = new DataColumn[] {
                ModSK5111A_Main.gdtbMain.Columns.Add("DBNRI", typeof(int)),
                ModSK5111A_Main.gdtbMain.Columns.Add("BUNRI", typeof(int)),
                ModSK5111A_Main.gdtbMain.Columns.Add("BUMON", typeof(int))};
            ModSK5111A_Main.gdtbMain.Columns.Add("NAME", typeof(string));
            // This makes 60 amount columns, ten per name, for example URKEI0 to URKEI9.
            foreach (string strName in new string[] {"URKEI", "SORI", "LOSS", "UKEI", "REURKEI", "ZAIK"}) {
                subAmount_Columns_Add(ModSK5111A_Main.gdtbMain, strName);
            }

            ModSK5111A_Main.gdtbTotal = new DataTable("Total");
            // Total has no department key column and keeps only the URKEI group.
            ModSK5111A_Main.gdtbTotal.PrimaryKey = new DataColumn[] {
                ModSK5111A_Main.gdtbTotal.Columns.Add("DBNRI", typeof(int)),
                ModSK5111A_Main.gdtbTotal.Columns.Add("BUNRI", typeof(int))};
            subAmount_Columns_Add(ModSK5111A_Main.gdtbTotal, "URKEI");

            foreach (DataRow row in ModSK5111A_Main.gFncRows取得("URIALL")) {
                subRowData_Syori_Main(0, row);
                subRowData_Syori_Total(row);
            }
            foreach (DataRow row in ModSK5111A_Main.gFncRows取得("TOT1")) {
                subRowData_Syori_Main(1, row);
            }

            // The grids are bound only after every row has been added.
            this.dgvMain.DataSource = ModSK5111A_Main.gdtbMain;
            this.dgvTotal.DataSource = ModSK5111A_Main.gdtbTotal;
        }

        /// <summary>Adds the decimal columns strName0 to strName9, each starting at 0.</summary>
        private static void subAmount_Columns_Add(DataTable dtb, string strName) {
            // The bound is inclusive, so ten columns are made; the 0m default makes each amount in
            // a new row read 0 rather than DBNull.
            for (int intLOOP = 0; intLOOP <= 9; intLOOP++) {
                dtb.Columns.Add(strName + intLOOP, typeof(decimal)).DefaultValue = 0m;
            }
        }
    }
}
