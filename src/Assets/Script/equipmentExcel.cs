/*
 * Loads equipment items and equipment set entries from Excel/equipment.xlsx under
 * Application.dataPath. readEquipmentEcxel reads the workbook into a DataSet. It then parses the
 * equipment sheet into allEquipmentInformation and the suit sheet into allSuitInformation, taking
 * row 0 as header names and each row from index 2 on as one record. Both record types carry a
 * suitID value, but the loader does not join them. Attribute values stay as raw strings for
 * callers to split or parse.
 */
using System.Collections.Generic;
using Excel;            //Excel表
using System.Data;      //DataSet
using System.IO;
using UnityEngine;

public class equipmentInformation
{
    public string ID;
    public int profession;
    public int quality;
    public string name;
    public string desc;
    public string tips;
    public string attrID;
    /// <summary>
    /// Kept as the raw cell text, not parsed to a number.
    /// </summary>
    public string attrValue;
    public string passiveID;
    public string suitID;
    public string image;
    public equipmentInformation()
    {
    }

    /// <summary>
    /// Copies every field one by one, so a caller can alter its copy without changing the loaded
    /// entry.
    /// </summary>
    public equipmentInformation(equipmentInformation e)
    {
        ID = e.ID;
        profession = e.profession;
        quality = e.quality;
        name = e.name;
        desc = e.desc;
        tips = e.tips;
        attrID = e.attrID;
        attrValue = e.attrValue;
        passiveID = e.passiveID;
        suitID = e.suitID;
        image = e.image;
    }
}

public class suitInformation
{
    public string suitID;
    public int number;
    public string desc;
    public string attrID;
    public string attrValue;
    public string passiveID;
    public suitInformation()
    {
    }
}

public class equipmentExcel
{
    private string filePath;

    /// <summary>
    /// readEquipmentEcxel appends to both lists without clearing them.
    /// </summary>
    public List<equipmentInformation> allEquipmentInformation = new List<equipmentInformation>();
    public List<suitInformation> allSuitInformation = new List<suitInformation>();
    public void readEquipmentEcxel()
    {
        filePath = UnityEngine.Application.dataPath + "/Excel/equipment.xlsx";
        using FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read);
        using IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);
        DataSet result = excelReader.AsDataSet();
        stream.Close();
        int columns = result.Tables["equipment"].Columns.Count;
        int rows = result.Tables["equipment"].Rows.Count;

        // Rows 0 and 1 are not data: row 0 supplies the header names used by the switch, and row 1
        // is skipped.
        for (int i = 2; i < rows; ++i)
        {
            equipmentInformation equipment = new equipmentInformation();
            for (int j = 0; j < columns; j++)
            {
                string s=result.Tables["equipment"].Rows[i][j].ToString();
                switch (result.Tables["equipment"].Rows[0][j].ToString())
                {
                    case "ID":
                        equipment.ID = s;
                        break;
                    case "profession":
                        // An empty cell arrives as "", not null, so TryParse still runs and sets
                        // profession to 0 when the text is empty or non-numeric.
                        if (s != null)
                        {
                            int.TryParse(s, out equipment.profession);
                        }
                        break;
                    case "quality":
                        if (s != null)
                        {
                            int.TryParse(s, out equipment.quality);
                        }
                        break;
                    case "name":
                        equipment.name = s;
                        break;
                    case "desc":
                        equipment.desc = s;
                        break;
                    case "tips":
                        equipment.tips = s;
                        break;
                    case "attrID":
                        equipment.attrID = s;
                        break;
                    case "attrValue":
                        equipment.attrValue = s;
                        break;
                    case "passiveID":
                        equipment.passiveID = s;
                        break;
                    case "suitID":
                        equipment.suitID = s;
                        break;
                    case "image":
                        // The equipment/ prefix is added unconditionally, so an empty cell yields
                        // just "equipment/".
                        equipment.image = "equipment/" + s;
                        break;
                }
            }
            allEquipmentInformation.Add(equipment);
        }


        // The suit sheet follows the same layout; number is parsed to int while attrValue stays
        // text.
        columns = result.Tables["suit"].Columns.Count;
        rows = result.Tables["suit"].Rows.Count;

        for (int i = 2; i < rows; ++i)
        {
            suitInformation suit = new suitInformation();
            for (int j = 0; j < columns; j++)
            {
                string s=result.Tables["suit"].Rows[i][j].ToString();
                switch (result.Tables["suit"].Rows[0][j].ToString())
                {
                    case "suitID":
                        suit.suitID = s;
                        break;
                    case "number":
                        if (s != null)
                        {
                            // number falls back to 0 for empty or non-numeric text.
                            int.TryParse(s, out suit.number);
                        }
                        break;
                    case "desc":
                        suit.desc = s;
                        break;
                    case "attrID":
                        suit.attrID = s;
                        break;
                    case "attrValue":
                        suit.attrValue = s;
                        break;
                    case "passiveID":
                        suit.passiveID = s;
                        break;
                }
            }
            allSuitInformation.Add(suit);
        }
    }
    
}
