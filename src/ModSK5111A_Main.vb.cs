namespace SK5111 {
    using System;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;
    using Microsoft.VisualBasic.CompilerServices;


    /// <summary>
    /// The globals that mFrmSK5111's routines hand to each other, the name lookups and the start.
    /// </summary>
    public static class ModSK5111A_Main {

        /// <summary>The key and amount of the row being added up.</summary>
        public struct ItemData {
            public int intDBNRI;
            public int intBUNRI;
            public int intBUMON;
            public decimal decURKEI;
        }

        /// <summary>One period slot: intVALUE1 is the current-year code (999 is "other"),
        /// intVALUE2 the prior-year code.</summary>
        public struct HINKUBN {
            public int intVALUE1;
            public int intVALUE2;
        }

        public static ItemData gItemData;
        public static HINKUBN[] gHINKUBN = new HINKUBN[11];
        public static int gintPosition;
        public static bool gblnReData;
        public static DataTable gdtbMain;
        public static DataTable gdtbTotal;

        /// <summary>The data file that the form's Load reads, and what it read.</summary>
        public static string gstrDataFile;
        public static DataSet gdsData;

        /// <summary>The rows of one table of the data file; ReadXml makes no table that has no rows.</summary>
        public static DataRow[] gFncRows取得(string strTable) {
            return gdsData.Tables.Contains(strTable) ? gdsData.Tables[strTable].Select() : new DataRow[0];
        }

        public static string gFnc部門名称取得(int intBUMON) {
            return fncName取得("BUMON", intBUMON);
        }

        public static string gFnc分類名称取得(int intBUNRI) {
            return fncName取得("BUNRI", intBUNRI);
        }

        private static string fncName取得(string strTable, int intCODE) {
            foreach (DataRow row in gFncRows取得(strTable)) {
                if (Conversions.ToInteger(row["CODE"]) == intCODE) {
                    return Conversions.ToString(row["NAME"]);
                }
            }
            return "";
        }

        [STAThread]
        public static void Main(string[] args) {
            gstrDataFile = args.Length > 0 ? args[0] : Path.Combine(Application.StartupPath, "SK5111.xml");
            Application.Run(new mFrmSK5111());
        }
    }
}
