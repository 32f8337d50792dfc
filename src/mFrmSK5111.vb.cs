/*
 * Accumulates source sales and inventory rows into two shared tables in ModSK5111A_Main: gdtbMain,
 * keyed by three parts, and gdtbTotal, keyed by two, where 99999 in a key part marks a total over
 * that part. Each per-row routine writes a key into the shared gItemData, looks it up with
 * Rows.Find, and then either adds to the found row or creates one through an insert method that
 * reads the same gItemData. The update methods set the shared gblnReData flag from GHINKUBN and
 * then call subPosition_Get, which leaves a slot index in gintPosition. That order matters because
 * the lookup reads the flag. Every source row adds to the suffix 0 columns, and its slot picks at
 * most one of the suffix 1 to 9 columns.
 */
namespace SK5111 {
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    
    
    public partial class mFrmSK5111 : System.Windows.Forms.Form {

        /// <summary>
        /// Routes one source row into gdtbMain at up to three levels: department, category and
        /// store. Each level rebuilds the shared gItemData key before it looks up a row, so the
        /// levels must keep this order and each must reload the fields it needs from dROW. intType
        /// 0 accumulates sales and 1 accumulates inventory. Any other value inserts an empty keyed
        /// row and adds nothing to existing rows.
        /// </summary>
        private void subRowData_Syori_Main(int intType, System.Data.DataRow dROW) {

            // Key buffer reused by every level. Its order DBNRI, BUNRI, BUMON must match the order
            // of gdtbMain's primary key columns, because Rows.Find compares the array against them
            // position by position.
            object[] strKey = {null, null, null};

            // These loaded values are also what the later switches test. The department block does
            // not change them, so the category switch still sees the source GBUNRI and GBUMON.
            ModSK5111A_Main.gItemData.intDBNRI = Conversions.ToInteger(dROW["GDBNRI"]);
            ModSK5111A_Main.gItemData.intBUNRI = Conversions.ToInteger(dROW["GBUNRI"]);
            ModSK5111A_Main.gItemData.intBUMON = Conversions.ToInteger(dROW["GBUMON"]);

            System.Data.DataRow rowWk;
    
            //-------------
            // 部門別集計
            //-------------
            if (ModSK5111A_Main.gItemData.intBUNRI != 9) {
                // Rows with BUNRI 9 get no department-level row. They can reach gdtbMain only
                // through the category and store levels below.
                strKey[0] = ModSK5111A_Main.gItemData.intDBNRI;
                strKey[1] = ModSK5111A_Main.gItemData.intBUNRI;
                strKey[2] = ModSK5111A_Main.gItemData.intBUMON;
                // Find returns null when no row has this key yet. Both branches then work on the
                // same key, either by adding a new row or by adding to the existing one.
                rowWk = ModSK5111A_Main.gdtbMain.Rows.Find(strKey);
                if (rowWk == null) {
                    // The insert method takes its key from gItemData, not from strKey, so
                    // gItemData must still hold this level's key when it is called.
                    subMain_Insert(intType, dROW);
                } else {
                    switch (intType) {
                        case 0:
                            subMain_Update(rowWk, dROW);
                            break;

                        case 1:
                            subMain_Update_Zaiko(rowWk, dROW);
                            break;
                    }
                }
            }
    
            //-------------
            // 分類別集計
            //-------------
            switch (ModSK5111A_Main.gItemData.intBUNRI) {
                // BUNRI 1 and 2 always get a category row, BUNRI 9 gets one only for BUMON 99 or
                // 100, and any other BUNRI skips this level. Example: GDBNRI 1, GBUNRI 2, GBUMON
                // 15 adds to (1,2,15), then (1,2,99999), then (1,99999,99999).
                case 1:
                case 2:
                    ModSK5111A_Main.gItemData.intDBNRI = Conversions.ToInteger(dROW["GDBNRI"]);
                    ModSK5111A_Main.gItemData.intBUNRI = Conversions.ToInteger(dROW["GBUNRI"]);
                    // 99999 in the BUMON part marks the row that sums all departments of the
                    // category. subMain_Insert sees it and names the row with the category name
                    // instead of a department name.
                    ModSK5111A_Main.gItemData.intBUMON = 99999;
                    
                    strKey[0] = ModSK5111A_Main.gItemData.intDBNRI;
                    strKey[1] = ModSK5111A_Main.gItemData.intBUNRI;
                    strKey[2] = ModSK5111A_Main.gItemData.intBUMON;
                    rowWk = ModSK5111A_Main.gdtbMain.Rows.Find(strKey);
                    if (rowWk == null) {
                        subMain_Insert(intType, dROW);
                    } else {
                        switch (intType) {
                            case 0:
                                subMain_Update(rowWk, dROW);
                                break;

                            case 1:
                                subMain_Update_Zaiko(rowWk, dROW);
                                break;
                        }
                    }
                    break;

                case 9:
                    //商品計
                    switch (ModSK5111A_Main.gItemData.intBUMON) {
                        // intBUMON is still the source GBUMON here, because nothing before this
                        // point overwrites it for BUNRI 9. Example: GBUMON 99 adds to
                        // (DBNRI,9,99999), while GBUMON 50 adds to no category row.
                        case 99:
                        case 100:
                            //商品計又は＋バラ
                            ModSK5111A_Main.gItemData.intDBNRI = Conversions.ToInteger(dROW["GDBNRI"]);
                            ModSK5111A_Main.gItemData.intBUNRI = Conversions.ToInteger(dROW["GBUNRI"]);
                            ModSK5111A_Main.gItemData.intBUMON = 99999; //部門指定なし

                            strKey[0] = ModSK5111A_Main.gItemData.intDBNRI;
                            strKey[1] = ModSK5111A_Main.gItemData.intBUNRI;
                            strKey[2] = ModSK5111A_Main.gItemData.intBUMON;
                            rowWk = ModSK5111A_Main.gdtbMain.Rows.Find(strKey);
                            if (rowWk == null) {
                                subMain_Insert(intType, dROW);
                            } else {
                                switch (intType) {
                                    case 0:
                                        subMain_Update(rowWk, dROW);
                                        break;

                                    case 1:
                                        subMain_Update_Zaiko(rowWk, dROW);
                                        break;
                                }
                            }
                            break;
                    }
                    break;
            }
    
            //-------------
            // 店集計
            //-------------
            switch (ModSK5111A_Main.gItemData.intDBNRI) {
                // DBNRI is tested after the category step, which may have set BUMON to 99999 but
                // reloads DBNRI from the same column, so this is still the source GDBNRI. Only
                // DBNRI 1 gets a store row; other values stop after the earlier levels.
                case 1:
                    ModSK5111A_Main.gItemData.intDBNRI = Conversions.ToInteger(dROW["GDBNRI"]);
                    // The key (DBNRI, 99999, 99999) is the store total, and subMain_Insert names
                    // it TTL because both lower parts are 99999.
                    ModSK5111A_Main.gItemData.intBUNRI = 99999;
                    ModSK5111A_Main.gItemData.intBUMON = 99999;
                    
                    strKey[0] = ModSK5111A_Main.gItemData.intDBNRI;
                    strKey[1] = ModSK5111A_Main.gItemData.intBUNRI;
                    strKey[2] = ModSK5111A_Main.gItemData.intBUMON;
                    rowWk = ModSK5111A_Main.gdtbMain.Rows.Find(strKey);
                    if (rowWk == null) {
                        subMain_Insert(intType, dROW);
                    } else {
                        switch (intType) {
                            case 0:
                                subMain_Update(rowWk, dROW);
                                break;

                            case 1:
                                subMain_Update_Zaiko(rowWk, dROW);
                                break;
                        }
                    }
                    break;
            }
        }
    
        /// <summary>
        /// Builds a new gdtbMain row keyed from the current gItemData and names it by the most
        /// specific key part that is not 99999: department, then category, else TTL. The sums are
        /// added before Rows.Add, so the row joins the table already holding this source row's
        /// values.
        /// </summary>
        private void subMain_Insert(int intType, System.Data.DataRow dRow) {
        
            System.Data.DataRow rowWk = ModSK5111A_Main.gdtbMain.NewRow();
            rowWk["DBNRI"] = ModSK5111A_Main.gItemData.intDBNRI;
            rowWk["BUNRI"] = ModSK5111A_Main.gItemData.intBUNRI;
            rowWk["BUMON"] = ModSK5111A_Main.gItemData.intBUMON;
            if (ModSK5111A_Main.gItemData.intBUMON != 99999) {
                rowWk["NAME"] = ModSK5111A_Main.gFnc部門名称取得(ModSK5111A_Main.gItemData.intBUMON);
            } else if (ModSK5111A_Main.gItemData.intBUNRI != 99999) {
                rowWk["NAME"] = ModSK5111A_Main.gFnc分類名称取得(ModSK5111A_Main.gItemData.intBUNRI);
            } else {
                rowWk["NAME"] = "TTL";
            }

            switch (intType) {
                case 0:
                    subMain_Update(rowWk, dRow);
                    break;

                case 1:
                    subMain_Update_Zaiko(rowWk, dRow);
                    break;
            }
        
            // Adding a row whose key already exists would break the table's primary key. The
            // callers reach this only after Find returned null for the same key.
            ModSK5111A_Main.gdtbMain.Rows.Add(rowWk);
        }
    
        /// <summary>
        /// Adds one source row's sales figures to a gdtbMain row. Every row goes into the suffix 0
        /// columns and also into the single period slot that subPosition_Get picks from GHINKUBN.
        /// </summary>
        private void subMain_Update(System.Data.DataRow rowFind, System.Data.DataRow dRow) {
    
            decimal decSori = Conversions.ToDecimal(dRow["URIALL_SORI"]);
            decimal decLoss;
            decimal decURKEI = Conversions.ToDecimal(dRow["URIALL_URKEI"]);
            // UNEBIK is summed with its sign flipped, so a value of 300 adds -300 to the LOSS
            // columns.
            decLoss = Decimal.Multiply(Conversions.ToDecimal(dRow["URIALL_UNEBIK"]), -1);
            decimal decUKEI = Conversions.ToDecimal(dRow["URIALL_UKEI"]);
    
            ModSK5111A_Main.gintPosition = 99;   //ポジション初期化
            ModSK5111A_Main.gblnReData = false; //前年データ判定初期化
            // A GHINKUBN above 100 marks prior-year data. The flag must be set before
            // subPosition_Get, which reads it to choose between matching intVALUE1 and intVALUE2.
            if (Conversions.ToInteger(dRow["GHINKUBN"]) > 100) {
                ModSK5111A_Main.gblnReData = true; //前年データ
            }
            
            //----------------------------------
            //ポジション取得
            //----------------------------------

            subPosition_Get(Conversions.ToInteger(dRow["GHINKUBN"]));
    
            //----------------------------------
            //配列変数へ格納
            //----------------------------------
            rowFind["URKEI0"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI0"]),decURKEI);
            rowFind["SORI0"] = Decimal.Add(Conversions.ToDecimal(rowFind["SORI0"]),decSori);
            rowFind["LOSS0"] = Decimal.Add(Conversions.ToDecimal(rowFind["LOSS0"]),decLoss);
            rowFind["UKEI0"] = Decimal.Add(Conversions.ToDecimal(rowFind["UKEI0"]),decUKEI);
    
            // Prior-year rows also add their sales to the REURKEI columns, in column 0 and in
            // their slot, while the URKEI, SORI, LOSS and UKEI sums take both years alike.
            if (ModSK5111A_Main.gblnReData) {
                rowFind["REURKEI0"] = Decimal.Add(Conversions.ToDecimal(rowFind["REURKEI0"]),decURKEI);
                
            }

            // Slots 2 to 10 write to column suffixes 1 to 9, one below the slot; for example, slot
            // 4 adds to URKEI3, SORI3, LOSS3 and UKEI3. Slot 0, left when nothing matches and no
            // entry holds 999, adds to no period column.
            switch (ModSK5111A_Main.gintPosition) {
                case 2:
                        rowFind["URKEI1"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI1"]),decURKEI);
                        rowFind["SORI1"] = Decimal.Add(Conversions.ToDecimal(rowFind["SORI1"]),decSori);
                        rowFind["LOSS1"] = Decimal.Add(Conversions.ToDecimal(rowFind["LOSS1"]),decLoss);
                        rowFind["UKEI1"] = Decimal.Add(Conversions.ToDecimal(rowFind["UKEI1"]),decUKEI);
        
                        if (ModSK5111A_Main.gblnReData) {
                            rowFind["REURKEI1"] = Decimal.Add(Conversions.ToDecimal(rowFind["REURKEI1"]),decURKEI);
                        }
                    break;
                case 3:
                    rowFind["URKEI2"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI2"]),decURKEI);
                    rowFind["SORI2"] = Decimal.Add(Conversions.ToDecimal(rowFind["SORI2"]),decSori);
                    rowFind["LOSS2"] = Decimal.Add(Conversions.ToDecimal(rowFind["LOSS2"]),decLoss);
                    rowFind["UKEI2"] = Decimal.Add(Conversions.ToDecimal(rowFind["UKEI2"]),decUKEI);
    
                    if (ModSK5111A_Main.gblnReData) {
                        rowFind["REURKEI2"] = Decimal.Add(Conversions.ToDecimal(rowFind["REURKEI2"]),decURKEI);
                    }
                    break;
                case 4:
                    rowFind["URKEI3"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI3"]),decURKEI);
                    rowFind["SORI3"] = Decimal.Add(Conversions.ToDecimal(rowFind["SORI3"]),decSori);
                    rowFind["LOSS3"] = Decimal.Add(Conversions.ToDecimal(rowFind["LOSS3"]),decLoss);
                    rowFind["UKEI3"] = Decimal.Add(Conversions.ToDecimal(rowFind["UKEI3"]),decUKEI);
    
                    if (ModSK5111A_Main.gblnReData) {
                        rowFind["REURKEI3"] = Decimal.Add(Conversions.ToDecimal(rowFind["REURKEI3"]),decURKEI);
                    }
                    break;
                case 5:
                        rowFind["URKEI4"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI4"]),decURKEI);
                        rowFind["SORI4"] = Decimal.Add(Conversions.ToDecimal(rowFind["SORI4"]),decSori);
                        rowFind["LOSS4"] = Decimal.Add(Conversions.ToDecimal(rowFind["LOSS4"]),decLoss);
                        rowFind["UKEI4"] = Decimal.Add(Conversions.ToDecimal(rowFind["UKEI4"]),decUKEI);
        
                        if (ModSK5111A_Main.gblnReData) {
                            rowFind["REURKEI4"] = Decimal.Add(Conversions.ToDecimal(rowFind["REURKEI4"]),decURKEI);
                        }
                    break;
                case 6:
                        rowFind["URKEI5"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI5"]),decURKEI);
                        rowFind["SORI5"] = Decimal.Add(Conversions.ToDecimal(rowFind["SORI5"]),decSori);
                        rowFind["LOSS5"] = Decimal.Add(Conversions.ToDecimal(rowFind["LOSS5"]),decLoss);
                        rowFind["UKEI5"] = Decimal.Add(Conversions.ToDecimal(rowFind["UKEI5"]),decUKEI);
        
                        if (ModSK5111A_Main.gblnReData) {
                            rowFind["REURKEI5"] = Decimal.Add(Conversions.ToDecimal(rowFind["REURKEI5"]),decURKEI);
                        }
                    break;
                case 7:
                        rowFind["URKEI6"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI6"]),decURKEI);
                        rowFind["SORI6"] = Decimal.Add(Conversions.ToDecimal(rowFind["SORI6"]),decSori);
                        rowFind["LOSS6"] = Decimal.Add(Conversions.ToDecimal(rowFind["LOSS6"]),decLoss);
                        rowFind["UKEI6"] = Decimal.Add(Conversions.ToDecimal(rowFind["UKEI6"]),decUKEI);
        
                        if (ModSK5111A_Main.gblnReData) {
                            rowFind["REURKEI6"] = Decimal.Add(Conversions.ToDecimal(rowFind["REURKEI6"]),decURKEI);
                        }
                    break;
                case 8:
                        rowFind["URKEI7"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI7"]),decURKEI);
                        rowFind["SORI7"] = Decimal.Add(Conversions.ToDecimal(rowFind["SORI7"]),decSori);
                        rowFind["LOSS7"] = Decimal.Add(Conversions.ToDecimal(rowFind["LOSS7"]),decLoss);
                        rowFind["UKEI7"] = Decimal.Add(Conversions.ToDecimal(rowFind["UKEI7"]),decUKEI);
        
                        if (ModSK5111A_Main.gblnReData) {
                            rowFind["REURKEI7"] = Decimal.Add(Conversions.ToDecimal(rowFind["REURKEI7"]),decURKEI);
                        }
                    break;
                case 9:
                        rowFind["URKEI8"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI8"]),decURKEI);
                        rowFind["SORI8"] = Decimal.Add(Conversions.ToDecimal(rowFind["SORI8"]),decSori);
                        rowFind["LOSS8"] = Decimal.Add(Conversions.ToDecimal(rowFind["LOSS8"]),decLoss);
                        rowFind["UKEI8"] = Decimal.Add(Conversions.ToDecimal(rowFind["UKEI8"]),decUKEI);
        
                        if (ModSK5111A_Main.gblnReData) {
                            rowFind["REURKEI8"] = Decimal.Add(Conversions.ToDecimal(rowFind["REURKEI8"]),decURKEI);
                        }
                    break;
                case 10:
                        rowFind["URKEI9"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI9"]),decURKEI);
                        rowFind["SORI9"] = Decimal.Add(Conversions.ToDecimal(rowFind["SORI9"]),decSori);
                        rowFind["LOSS9"] = Decimal.Add(Conversions.ToDecimal(rowFind["LOSS9"]),decLoss);
                        rowFind["UKEI9"] = Decimal.Add(Conversions.ToDecimal(rowFind["UKEI9"]),decUKEI);
        
                        if (ModSK5111A_Main.gblnReData) {
                            rowFind["REURKEI9"] = Decimal.Add(Conversions.ToDecimal(rowFind["REURKEI9"]),decURKEI);
                        }
                    break;
            }
        }

        /// <summary>
        /// Finds which of the gHINKUBN entries at indices 2 to 10 a classification code belongs to
        /// and leaves that index in gintPosition. The first match wins, so a code listed twice goes
        /// to the lower index. If none matches, the first entry whose intVALUE1 is 999 takes it,
        /// and 0 remains if there is none.
        /// </summary>
        private void subPosition_Get(int intHINKUBN) {
            //-------------------------------------
            //期間別ポジション取得
            //-------------------------------------
        
            ModSK5111A_Main.gintPosition = 0;
            bool blnFind = false;
            int intLOOP;
            // Current-year codes are compared with intVALUE1 and prior-year codes with intVALUE2.
            // Example: code 105 with gblnReData true matches the entry whose intVALUE2 is 105.
            if (!(ModSK5111A_Main.gblnReData)) {
                for (intLOOP = 2; intLOOP <= 10; intLOOP++) {
                    
                    if (ModSK5111A_Main.gHINKUBN[intLOOP].intVALUE1 == intHINKUBN) {
                        ModSK5111A_Main.gintPosition = intLOOP;
                        blnFind = true;
                        break;
                    }
                }
                //その他
                if (!blnFind) {
                    for (intLOOP = 2; intLOOP <= 10; intLOOP++) {
                    
                        if (ModSK5111A_Main.gHINKUBN[intLOOP].intVALUE1 == 999) {
                            ModSK5111A_Main.gintPosition = intLOOP;
                            break;
                        }
                    }
                }
            } else {
                for (intLOOP = 2; intLOOP <= 10; intLOOP++) {
                
                    if (ModSK5111A_Main.gHINKUBN[intLOOP].intVALUE2 == intHINKUBN) {
                        ModSK5111A_Main.gintPosition = intLOOP;
                        blnFind = true;
                        break;
                    }
                }
                //その他
                if (!blnFind) {
                    // The fallback checks intVALUE1 for 999 in both branches, so prior-year codes
                    // without a match share the same catch-all entry as current-year ones.
                    for (intLOOP = 2; intLOOP <= 10; intLOOP++) {
                    
                        if (ModSK5111A_Main.gHINKUBN[intLOOP].intVALUE1 == 999) {
                            ModSK5111A_Main.gintPosition = intLOOP;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a source row's TOT1_UKEI to ZAIK0 and to the ZAIK column for its slot, numbered one
        /// below the slot as in subMain_Update. Prior-year rows change only which gHINKUBN value is
        /// matched; no separate prior-year inventory column is written.
        /// </summary>
        private void subMain_Update_Zaiko(System.Data.DataRow rowFind, System.Data.DataRow dRow) {
    
            decimal decUKEI = Conversions.ToDecimal(dRow["TOT1_UKEI"]);

            rowFind["ZAIK0"] = Decimal.Add(Conversions.ToDecimal(rowFind["ZAIK0"]),decUKEI);
    
            ModSK5111A_Main.gblnReData = false; // 前年データ判定初期化
            // The flag is shared and may still be true from the previous row, so it is reset on
            // every call before the lookup reads it.
            if (Conversions.ToInteger(dRow["GHINKUBN"]) > 100) {
                ModSK5111A_Main.gblnReData = true; // 前年データ
            }

            subPosition_Get(Conversions.ToInteger(dRow["GHINKUBN"]));

            // Slot 0 leaves only ZAIK0 changed; slots 2 to 10 map to ZAIK1 to ZAIK9.
            switch (ModSK5111A_Main.gintPosition) {
                case 2:
                    rowFind["ZAIK1"] = Decimal.Add(Conversions.ToDecimal(rowFind["ZAIK1"]),decUKEI);
                    break;
                case 3:
                    rowFind["ZAIK2"] = Decimal.Add(Conversions.ToDecimal(rowFind["ZAIK2"]),decUKEI);
                    break;
                case 4:
                    rowFind["ZAIK3"] = Decimal.Add(Conversions.ToDecimal(rowFind["ZAIK3"]),decUKEI);
                    break;
                case 5:
                    rowFind["ZAIK4"] = Decimal.Add(Conversions.ToDecimal(rowFind["ZAIK4"]),decUKEI);
                    break;
                case 6:
                    rowFind["ZAIK5"] = Decimal.Add(Conversions.ToDecimal(rowFind["ZAIK5"]),decUKEI);
                    break;
                case 7:
                    rowFind["ZAIK6"] = Decimal.Add(Conversions.ToDecimal(rowFind["ZAIK6"]),decUKEI);
                    break;
                case 8:
                    rowFind["ZAIK7"] = Decimal.Add(Conversions.ToDecimal(rowFind["ZAIK7"]),decUKEI);
                    break;
                case 9:
                    rowFind["ZAIK8"] = Decimal.Add(Conversions.ToDecimal(rowFind["ZAIK8"]),decUKEI);
                    break;
                case 10:
                    rowFind["ZAIK9"] = Decimal.Add(Conversions.ToDecimal(rowFind["ZAIK9"]),decUKEI);
                    break;
            }
        }

        /// <summary>
        /// Adds a source row's URIALL_URKEI to three gdtbTotal rows with two-part keys: (DBNRI,
        /// BUNRI), (DBNRI, 99999) and (99999, 99999). Unlike the main routine, every source row
        /// reaches all three levels. Example: GDBNRI 2, GBUNRI 3 and URKEI 1000 add 1000 to URKEI0
        /// of all three rows.
        /// </summary>
        private void subRowData_Syori_Total(System.Data.DataRow dROW) {

            object[] strKey = {null, null};

            //---------------
            // 部門部店別
            //---------------
            ModSK5111A_Main.gItemData.intDBNRI = Conversions.ToInteger(dROW["GDBNRI"]);
            ModSK5111A_Main.gItemData.intBUNRI = Conversions.ToInteger(dROW["GBUNRI"]);
            // subTotal_Update takes the amount from gItemData.decURKEI, not from the row, so the
            // amount must be stored before each insert or update call.
            ModSK5111A_Main.gItemData.decURKEI = Conversions.ToDecimal(dROW["URIALL_URKEI"]);
            
            strKey[0] = ModSK5111A_Main.gItemData.intDBNRI;
            strKey[1] = ModSK5111A_Main.gItemData.intBUNRI;
            // Rows.Find here needs gdtbTotal's primary key to be exactly these two columns in this
            // order.
            System.Data.DataRow rowWk = ModSK5111A_Main.gdtbTotal.Rows.Find(strKey);
            if (rowWk == null) {
                subTotal_Insert(dROW);
            } else {
                subTotal_Update(rowWk, dROW);
            }

            //---------------
            // 部店集計
            //---------------
            
            ModSK5111A_Main.gItemData.intDBNRI = Conversions.ToInteger(dROW["GDBNRI"]);
            // 99999 in the BUNRI part makes one row per DBNRI that sums all of its categories.
            ModSK5111A_Main.gItemData.intBUNRI = 99999;
            ModSK5111A_Main.gItemData.decURKEI = Conversions.ToDecimal(dROW["URIALL_URKEI"]);
            
            strKey[0] = ModSK5111A_Main.gItemData.intDBNRI;
            strKey[1] = ModSK5111A_Main.gItemData.intBUNRI;
            rowWk = ModSK5111A_Main.gdtbTotal.Rows.Find(strKey);
            if (rowWk == null) {
                subTotal_Insert(dROW);
            } else {
                subTotal_Update(rowWk, dROW);
            }

            //---------------
            // 全店集計
            //---------------
            
            ModSK5111A_Main.gItemData.intDBNRI = 99999;
            // Setting both key parts to 99999 gives the single grand-total row that every source
            // row adds to.
            ModSK5111A_Main.gItemData.intBUNRI = 99999;
            ModSK5111A_Main.gItemData.decURKEI = Conversions.ToDecimal(dROW["URIALL_URKEI"]);
            
            strKey[0] = ModSK5111A_Main.gItemData.intDBNRI;
            strKey[1] = ModSK5111A_Main.gItemData.intBUNRI;
            rowWk = ModSK5111A_Main.gdtbTotal.Rows.Find(strKey);
            if (rowWk == null) {
                subTotal_Insert(dROW);
            } else {
                subTotal_Update(rowWk, dROW);
            }
        }

        /// <summary>
        /// Creates a gdtbTotal row keyed from gItemData, fills its sums through subTotal_Update,
        /// and only then adds it to the table. Unlike subMain_Insert, it sets no name column.
        /// </summary>
        private void subTotal_Insert(System.Data.DataRow dRow) {
        
            System.Data.DataRow rowWk = ModSK5111A_Main.gdtbTotal.NewRow();
            rowWk["DBNRI"] = ModSK5111A_Main.gItemData.intDBNRI;
            rowWk["BUNRI"] = ModSK5111A_Main.gItemData.intBUNRI;
            
            subTotal_Update(rowWk, dRow);
        
            ModSK5111A_Main.gdtbTotal.Rows.Add(rowWk);
        }

        /// <summary>
        /// Adds gItemData.decURKEI to URKEI0 and to the URKEI column of the row's slot. Prior-year
        /// rows go to the same columns as current ones; gblnReData only steers the slot lookup.
        /// </summary>
        private void subTotal_Update(System.Data.DataRow rowFind, System.Data.DataRow dRow) {

            rowFind["URKEI0"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI0"]),ModSK5111A_Main.gItemData.decURKEI);
    
            ModSK5111A_Main.gblnReData = false; // 前年データ判定初期化
            if (Conversions.ToInteger(dRow["GHINKUBN"]) > 100) {
                ModSK5111A_Main.gblnReData = true; // 前年データ
            }

            subPosition_Get(Conversions.ToInteger(dRow["GHINKUBN"]));
            // Slot 0 leaves only URKEI0 changed, and slots 2 to 10 map to URKEI1 to URKEI9.
            // Example: slot 7 adds the amount to URKEI6.
            switch (ModSK5111A_Main.gintPosition) {
                case 2:
                    rowFind["URKEI1"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI1"]),ModSK5111A_Main.gItemData.decURKEI);
                    break;
                case 3:
                    rowFind["URKEI2"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI2"]),ModSK5111A_Main.gItemData.decURKEI);
                    break;
                case 4:
                    rowFind["URKEI3"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI3"]),ModSK5111A_Main.gItemData.decURKEI);
                    break;
                case 5:
                    rowFind["URKEI4"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI4"]),ModSK5111A_Main.gItemData.decURKEI);
                    break;
                case 6:
                    rowFind["URKEI5"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI5"]),ModSK5111A_Main.gItemData.decURKEI);
                    break;
                case 7:
                    rowFind["URKEI6"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI6"]),ModSK5111A_Main.gItemData.decURKEI);
                    break;
                case 8:
                    rowFind["URKEI7"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI7"]),ModSK5111A_Main.gItemData.decURKEI);
                    break;
                case 9:
                    rowFind["URKEI8"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI8"]),ModSK5111A_Main.gItemData.decURKEI);
                    break;
                case 10:
                    rowFind["URKEI9"] = Decimal.Add(Conversions.ToDecimal(rowFind["URKEI9"]),ModSK5111A_Main.gItemData.decURKEI);
                    break;
            }
        }
    }
}
