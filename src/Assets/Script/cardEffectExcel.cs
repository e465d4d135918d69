/*
 * Loads effect rows from Excel/cardEffect.xlsx under Application.dataPath into three lists of the
 * same record type, one per sheet: cardEffect, passiveAction and monsterSkill. readCardEffectEcxel
 * reads the workbook once into a DataSet. It then runs the same parse over each sheet in that
 * order, so all three sheets must exist or the lookup of a missing one returns a null table and
 * the method fails there. In each sheet, row 0 names the columns, row 1 is never read, and every
 * later row becomes one cardEffectInformation whose fields are matched by header text.
 */
using System.Collections.Generic;
using Excel;            //Excel表
using System.Data;      //DataSet 
using System.IO;
using UnityEngine.UI;
using UnityEngine;

public class cardEffectInformation
{
    /// <summary>
    /// ID and particle start as empty strings, so a sheet lacking those columns still leaves them
    /// non-null; the other string fields stay null in that case.
    /// </summary>
    public string ID="";
    public string cond;
    public string condParam;
    /// <summary>
    /// Stays 0 when the target cell is empty or not a whole number.
    /// </summary>
    public int target;
    public string actionType;
    public string effectParam1;
    public string effectParam2;
    public string effectParam3;
    public string effectParam4;
    public string particle="";
} 


public class cardEffectExcel
{
    private string filePath;
    /// <summary>
    /// readCardEffectEcxel appends to the three lists below without clearing them, so reading twice
    /// doubles their contents.
    /// </summary>
    public List<cardEffectInformation> allEffectInformation = new List<cardEffectInformation>();
    public List<cardEffectInformation> allPassiveAction = new List<cardEffectInformation>();
    public List<cardEffectInformation> allMonsterSkill = new List<cardEffectInformation>();
    public void readCardEffectEcxel()
    {
        filePath = UnityEngine.Application.dataPath + "/Excel/cardEffect.xlsx";
        using FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read);
        using IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);
        DataSet result = excelReader.AsDataSet();
        // The DataSet already holds every sheet, so closing the stream here does not affect the
        // three parse passes that follow; the using declarations still dispose both objects when
        // the method returns.
        stream.Close();
        int columns = result.Tables["cardEffect"].Columns.Count;
        int rows = result.Tables["cardEffect"].Rows.Count;

        // Data rows begin at index 2, because row 0 holds the header names and row 1 is skipped.
        for (int i = 2; i < rows; ++i)
        {
            cardEffectInformation effect = new cardEffectInformation();
            for (int j = 0; j < columns; j++)
            {
                string s=result.Tables["cardEffect"].Rows[i][j].ToString();
                // Header text picks the field, so columns may appear in any order; unmatched
                // headers are ignored.
                switch (result.Tables["cardEffect"].Rows[0][j].ToString())
                {
                    case "ID":
                        effect.ID = s;
                        break;
                    case "cond":
                        effect.cond = s;
                        break;
                    case "condParam":
                        effect.condParam = s;
                        break;
                    case "target":
                        // An empty cell arrives as "" rather than null, so TryParse runs and sets
                        // target to 0 for empty or non-numeric text.
                        if (s != null)
                        {
                            int.TryParse(s, out effect.target);
                        }
                        break;
                    case "actionType":
                        effect.actionType = s;
                        break;
                    case "effectParam1":
                        effect.effectParam1 = s;
                        break;
                    case "effectParam2":
                        effect.effectParam2 = s;
                        break;
                    case "effectParam3":
                        effect.effectParam3 = s;
                        break;
                    case "effectParam4":
                        effect.effectParam4 = s;
                        break;
                    case "particle":
                        if (s != "")
                        {
                            // A non-empty name gets the particle/ folder prefix; an empty cell
                            // keeps the default "", so no prefix-only path is produced.
                            effect.particle = "particle/" + s;
                        }
                        break;
                }
            }
            allEffectInformation.Add(effect);
        }


        // The second pass reuses the column and row counts for the passiveAction sheet and parses
        // it exactly like cardEffect, filling allPassiveAction.
        columns = result.Tables["passiveAction"].Columns.Count;
        rows = result.Tables["passiveAction"].Rows.Count;

        for (int i = 2; i < rows; ++i)
        {
            cardEffectInformation effect = new cardEffectInformation();
            for (int j = 0; j < columns; j++)
            {
                string s = result.Tables["passiveAction"].Rows[i][j].ToString();
                switch (result.Tables["passiveAction"].Rows[0][j].ToString())
                {
                    case "ID":
                        effect.ID = s;
                        break;
                    case "cond":
                        effect.cond = s;
                        break;
                    case "condParam":
                        effect.condParam = s;
                        break;
                    case "target":
                        if (s != null)
                        {
                            int.TryParse(s, out effect.target);
                        }
                        break;
                    case "actionType":
                        effect.actionType = s;
                        break;
                    case "effectParam1":
                        effect.effectParam1 = s;
                        break;
                    case "effectParam2":
                        effect.effectParam2 = s;
                        break;
                    case "effectParam3":
                        effect.effectParam3 = s;
                        break;
                    case "effectParam4":
                        effect.effectParam4 = s;
                        break;
                    case "particle":
                        if (s != "")
                        {
                            effect.particle = "particle/" + s;
                        }
                        break;
                }
            }
            allPassiveAction.Add(effect);
        }


        // The third pass does the same for the monsterSkill sheet into allMonsterSkill; any change
        // to the column handling has to be made in all three switch blocks to keep them in step.
        columns = result.Tables["monsterSkill"].Columns.Count;
        rows = result.Tables["monsterSkill"].Rows.Count;

        for (int i = 2; i < rows; ++i)
        {
            cardEffectInformation effect = new cardEffectInformation();
            for (int j = 0; j < columns; j++)
            {
                string s = result.Tables["monsterSkill"].Rows[i][j].ToString();
                switch (result.Tables["monsterSkill"].Rows[0][j].ToString())
                {
                    case "ID":
                        effect.ID = s;
                        break;
                    case "cond":
                        effect.cond = s;
                        break;
                    case "condParam":
                        effect.condParam = s;
                        break;
                    case "target":
                        if (s != null)
                        {
                            int.TryParse(s, out effect.target);
                        }
                        break;
                    case "actionType":
                        effect.actionType = s;
                        break;
                    case "effectParam1":
                        effect.effectParam1 = s;
                        break;
                    case "effectParam2":
                        effect.effectParam2 = s;
                        break;
                    case "effectParam3":
                        effect.effectParam3 = s;
                        break;
                    case "effectParam4":
                        effect.effectParam4 = s;
                        break;
                    case "particle":
                        if (s != "")
                        {
                            effect.particle = "particle/" + s;
                        }
                        break;
                }
            }
            allMonsterSkill.Add(effect);
        }


    }
}
