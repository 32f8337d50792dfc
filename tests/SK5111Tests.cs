/*
 * Checks the adding-up by writing a small XML data file, letting the form's Load read it, and
 * finding rows by key in the shared tables. Run must be called first, since gdtbMain and gdtbTotal
 * hold the results of the last Run. The key value 99999 marks the summary rows: (store, category,
 * 99999) per category and (store, 99999, 99999) per store in Main, and (99999, 99999) for all
 * stores in Total.
 */
namespace SK5111.Tests {
    using System.Data;
    using System.IO;
    using Xunit;

    public class SK5111Tests {

        // Slot 2 is period 1 (prior year 101), slot 3 period 2 (102), slot 4 the 999 "other" slot.
        const string SLOTS = "<HINKUBN><NO>2</NO><VALUE1>1</VALUE1><VALUE2>101</VALUE2></HINKUBN>"
            + "<HINKUBN><NO>3</NO><VALUE1>2</VALUE1><VALUE2>102</VALUE2></HINKUBN>";
        const string OTHER = "<HINKUBN><NO>4</NO><VALUE1>999</VALUE1><VALUE2>0</VALUE2></HINKUBN>";
        const string NAMES = "<BUMON><CODE>11</CODE><NAME>Produce</NAME></BUMON>"
            + "<BUNRI><CODE>1</CODE><NAME>Food</NAME></BUNRI><BUNRI><CODE>9</CODE><NAME>Goods</NAME></BUNRI>";

        /// <summary>
        /// The arguments fill, in order, the store, category and department keys, the period code
        /// and the four sales amounts.
        /// </summary>
        static string Sale(int dbnri, int bunri, int bumon, int hinkubn, int urkei, int sori, int unebik, int ukei) {
            return $"<URIALL><GDBNRI>{dbnri}</GDBNRI><GBUNRI>{bunri}</GBUNRI><GBUMON>{bumon}</GBUMON><GHINKUBN>{hinkubn}</GHINKUBN>"
                + $"<URIALL_URKEI>{urkei}</URIALL_URKEI><URIALL_SORI>{sori}</URIALL_SORI>"
                + $"<URIALL_UNEBIK>{unebik}</URIALL_UNEBIK><URIALL_UKEI>{ukei}</URIALL_UKEI></URIALL>";
        }

        static string Stock(int dbnri, int bunri, int bumon, int hinkubn, int ukei) {
            return $"<TOT1><GDBNRI>{dbnri}</GDBNRI><GBUNRI>{bunri}</GBUNRI><GBUMON>{bumon}</GBUMON>"
                + $"<GHINKUBN>{hinkubn}</GHINKUBN><TOT1_UKEI>{ukei}</TOT1_UKEI></TOT1>";
        }

        /// <summary>Writes the data file, names it as Main does and shows the form so that Load runs.</summary>
        static void Run(string strRows, string strSlots = SLOTS + OTHER) {
            // Load reads the file named in gstrDataFile, so it is set before the form is made.
            string strPath = Path.GetTempFileName();
            File.WriteAllText(strPath, "<SK5111>" + strSlots + NAMES + strRows + "</SK5111>");
            ModSK5111A_Main.gstrDataFile = strPath;
            // Show raises Load, which does all the work, and Close follows at once.
            using (mFrmSK5111 frm = new mFrmSK5111()) {
                frm.Show();
                frm.Close();
            }
            File.Delete(strPath);
        }

        static DataRow MainRow(params object[] key) {
            return ModSK5111A_Main.gdtbMain.Rows.Find(key);
        }

        static DataRow TotalRow(params object[] key) {
            return ModSK5111A_Main.gdtbTotal.Rows.Find(key);
        }

        [Fact]
        public void SalesAddUpByDepartmentCategoryAndStore() {
            // Period code 2 lands in column 2 and code 1 in column 1, one less than the matching
            // slot's NO; column 0 gets both, so URKEI0 is 1000 + 500 = 1500 and LOSS0 is the
            // UNEBIK 150 negated to -150.
            Run(Sale(1, 1, 11, 2, 1000, 300, 150, 20) + Sale(1, 1, 11, 1, 500, 100, 0, 10));
            foreach (DataRow row in new[] {MainRow(1, 1, 11), MainRow(1, 1, 99999), MainRow(1, 99999, 99999)}) {
                Assert.Equal(new object[] {1500m, 400m, -150m, 30m}, new[] {row["URKEI0"], row["SORI0"], row["LOSS0"], row["UKEI0"]});
                Assert.Equal(new object[] {1000m, 300m, -150m, 20m}, new[] {row["URKEI2"], row["SORI2"], row["LOSS2"], row["UKEI2"]});
                Assert.Equal(500m, row["URKEI1"]);
                Assert.Equal(0m, row["REURKEI0"]);
            }
            Assert.Equal("Produce", MainRow(1, 1, 11)["NAME"]);
            Assert.Equal("Food", MainRow(1, 1, 99999)["NAME"]);
            Assert.Equal("TTL", MainRow(1, 99999, 99999)["NAME"]);
        }

        [Fact]
        public void PriorYearSalesFindTheirSlotByValue2AndAddIntoReurkei() {
            // Code 102 matches no VALUE1 but matches the VALUE2 of slot 3, so 800 goes to column 2
            // of both URKEI and REURKEI as well as to column 0.
            Run(Sale(1, 1, 11, 102, 800, 0, 0, 0));
            DataRow row = MainRow(1, 1, 11);
            Assert.Equal(new object[] {800m, 800m, 800m, 800m}, new[] {row["URKEI0"], row["URKEI2"], row["REURKEI0"], row["REURKEI2"]});
        }

        [Fact]
        public void InventoryAddsIntoZaik() {
            // Inventory amounts reach only the ZAIK group; URKEI stays at its 0 default.
            Run(Stock(1, 1, 11, 2, 700));
            DataRow row = MainRow(1, 1, 11);
            Assert.Equal(new object[] {700m, 700m, 0m, 0m}, new[] {row["ZAIK0"], row["ZAIK2"], row["ZAIK1"], row["URKEI0"]});
        }

        [Fact]
        public void TotalsAddByStoreCategoryAndAllStores() {
            // One sale makes three Total rows: store 2 by category, store 2 over all categories,
            // and all stores.
            Run(Sale(2, 1, 11, 1, 600, 0, 0, 0));
            foreach (DataRow row in new[] {TotalRow(2, 1), TotalRow(2, 99999), TotalRow(99999, 99999)}) {
                Assert.Equal(600m, row["URKEI0"]);
                Assert.Equal(600m, row["URKEI1"]);
            }
            Assert.Equal(3, ModSK5111A_Main.gdtbTotal.Rows.Count);
        }

        [Fact]
        public void UnmatchedPeriodGoesToTheOtherSlotOrOnlyToColumn0() {
            // Codes 7 and 107 match no slot, so both sales and the stock go to the 999 slot 4,
            // column 3. The second Run, lacking that slot, puts the 400 into column 0 only.
            Run(Sale(1, 1, 11, 7, 400, 0, 0, 0) + Sale(1, 1, 11, 107, 50, 0, 0, 0) + Stock(1, 1, 11, 7, 30));
            DataRow row = MainRow(1, 1, 11);
            Assert.Equal(new object[] {450m, 450m, 50m, 50m, 30m}, new[] {row["URKEI0"], row["URKEI3"], row["REURKEI0"], row["REURKEI3"], row["ZAIK3"]});
            Assert.Equal(450m, TotalRow(1, 1)["URKEI3"]);

            Run(Sale(1, 1, 11, 7, 400, 0, 0, 0), SLOTS);
            row = MainRow(1, 1, 11);
            Assert.Equal(400m, row["URKEI0"]);
            for (int i = 1; i <= 9; i++) {
                Assert.Equal(0m, row["URKEI" + i]);
            }
        }

        [Fact]
        public void UnderBunri9OnlyBumon99And100FeedTheCategoryRow() {
            // Of 100 + 20 + 3, the category row gets 120 and the store row all 123, and no
            // department rows are made for these sales.
            Run(Sale(1, 9, 99, 1, 100, 0, 0, 0) + Sale(1, 9, 100, 1, 20, 0, 0, 0) + Sale(1, 9, 5, 1, 3, 0, 0, 0));
            Assert.Equal(120m, MainRow(1, 9, 99999)["URKEI0"]);
            Assert.Equal("Goods", MainRow(1, 9, 99999)["NAME"]);
            Assert.Equal(123m, MainRow(1, 99999, 99999)["URKEI0"]);
            Assert.Null(MainRow(1, 9, 99));
            Assert.Null(MainRow(1, 9, 5));
        }

        [Fact]
        public void OnlyDbnri1FeedsTheStoreRow() {
            Run(Sale(2, 1, 11, 1, 100, 0, 0, 0));
            Assert.NotNull(MainRow(2, 1, 11));
            Assert.Null(MainRow(2, 99999, 99999));
        }
    }
}
