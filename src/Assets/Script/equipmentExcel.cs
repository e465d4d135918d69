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
    public string attrValue;
    public string passiveID;
    public string suitID;
    public string image;
    public equipmentInformation()
    {
    }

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

        for (int i = 2; i < rows; ++i)
        {
            equipmentInformation card = new equipmentInformation();
            for (int j = 0; j < columns; j++)
            {
                string s=result.Tables["equipment"].Rows[i][j].ToString();
                switch (result.Tables["equipment"].Rows[0][j].ToString())
                {
                    case "ID":
                        card.ID = s;
                        break;
                    case "profession":
                        if (s != null)
                        {
                            int.TryParse(s, out card.profession);
                        }
                        break;
                    case "quality":
                        if (s != null)
                        {
                            int.TryParse(s, out card.quality);
                        }
                        break;
                    case "name":
                        card.name = s;
                        break;
                    case "desc":
                        card.desc = s;
                        break;
                    case "tips":
                        card.tips = s;
                        break;
                    case "attrID":
                        card.attrID = s;
                        break;
                    case "attrValue":
                        card.attrValue = s;
                        break;
                    case "passiveID":
                        card.passiveID = s;
                        break;
                    case "suitID":
                        card.suitID = s;
                        break;
                    case "image":
                        card.image = "equipment/" + s;
                        break;
                }
            }
            allEquipmentInformation.Add(card);
        }


        columns = result.Tables["suit"].Columns.Count;
        rows = result.Tables["suit"].Rows.Count;

        for (int i = 2; i < rows; ++i)
        {
            suitInformation buff = new suitInformation();
            for (int j = 0; j < columns; j++)
            {
                string s=result.Tables["suit"].Rows[i][j].ToString();
                switch (result.Tables["suit"].Rows[0][j].ToString())
                {
                    case "suitID":
                        buff.suitID = s;
                        break;
                    case "number":
                        if (s != null)
                        {
                            int.TryParse(s, out buff.number);
                        }
                        break;
                    case "desc":
                        buff.desc = s;
                        break;
                    case "attrID":
                        buff.attrID = s;
                        break;
                    case "attrValue":
                        buff.attrValue = s;
                        break;
                    case "passiveID":
                        buff.passiveID = s;
                        break;
                }
            }
            allSuitInformation.Add(buff);
        }
    }
    
}
