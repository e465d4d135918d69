/*
 * Loads card definitions and tooltip texts from Excel/card.xlsx under Application.dataPath.
 * readCardEcxel reads the workbook into a DataSet, parses the card sheet into allCardInformation,
 * and then parses the tips sheet into allTips. In each sheet it uses row 0 as header names and
 * turns every row from index 2 on into one record. A few columns are reshaped while loading: names
 * with a plus sign get a color tag, the picture path gets a folder prefix, and inherent becomes a
 * bool. The copy constructor copies each field, so a caller can hold its own card record apart
 * from the loaded list.
 */
using System;
using System.Collections.Generic;
using Excel;            //Excel表
using System.Data;      //DataSet 
using System.IO;
using UnityEngine.UI;
using UnityEngine;

public class cardInformation
{
    public string ID;
    public int profession;
    public int quality;
    public string name;
    public string desc;
    public string descParams;
    public string tips;
    public string energy;
    public string word;
    /// <summary>
    /// False unless the cell reads exactly "true"; any other text, including "True", leaves it
    /// false.
    /// </summary>
    public bool inherent;
    public string effectList;
    public string up;
    public int cond;
    public string condParam;
    public int action;
    public string passive;
    public int initialDeck;
    public string picture;

    public cardInformation()
    {

    }

    public cardInformation(cardInformation c)
    {
        ID = c.ID;
        profession = c.profession;
        quality = c.quality;
        name = c.name;
        desc = c.desc;
        descParams = c.descParams;
        tips = c.tips;
        energy = c.energy;
        word = c.word;
        inherent = c.inherent;
        effectList = c.effectList;
        up = c.up;
        cond = c.cond;
        condParam = c.condParam;
        action = c.action;
        passive = c.passive;
        initialDeck = c.initialDeck;
        picture = c.picture;

    }
}

/// <summary>
/// One row of the tips sheet: an ID and its description text.
/// </summary>
public class tips
{
    public string ID;
    public string desc;
}

public class cardExcel
{
    private string filePath;

    /// <summary>
    /// readCardEcxel adds to both lists without clearing them, so each call appends another full
    /// set.
    /// </summary>
    public List<cardInformation> allCardInformation=new List<cardInformation>();
    public List<tips> allTips = new List<tips>();

    
    public void readCardEcxel()
    {
        filePath = UnityEngine.Application.dataPath + "/Excel/card.xlsx";
        using FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read);
        using IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);
        DataSet result = excelReader.AsDataSet();
        stream.Close();
        int columns = result.Tables["card"].Columns.Count;
        int rows = result.Tables["card"].Rows.Count;

        // Row 0 holds the header names and row 1 is skipped; each later row yields one card even
        // when all its cells are empty.
        for (int i = 2; i < rows; ++i)
        {
            cardInformation card = new cardInformation();
            for (int j = 0; j < columns; j++)
            {
                string s=result.Tables["card"].Rows[i][j].ToString();
                switch (result.Tables["card"].Rows[0][j].ToString())
                {
                    case "ID":
                        card.ID = s;
                        break;
                    case "profession":
                        // TryParse leaves profession at 0 when the text is empty or not a whole
                        // number.
                        int.TryParse(s, out card.profession);
                        break;
                    case "quality":
                        int.TryParse(s, out card.quality);
                        break;
                    case "name":
                        card.name = s;                        
                        // Names containing a plus sign are wrapped in a Unity rich-text color tag,
                        // so "Strike+" becomes "<color=#9f0037>Strike+</color>"; any later
                        // comparison against the raw name must allow for the tag.
                        if (s.Contains("+"))
                        {
                            card.name = "<color=#9f0037>" + card.name + "</color>";
                        }                        
                        break;
                    case "desc":
                        card.desc = s;
                        break;
                    case "descParams":
                        card.descParams = s;
                        break;
                    case "tips":
                        card.tips = s;
                        break;
                    case "energy":
                        card.energy = s;
                        break;
                    case "word":
                        card.word = s;
                        break;
                    case "inherent":
                        if (s == "true")
                        {
                            card.inherent = true;
                        }
                        break;
                    case "effectList":
                        card.effectList = s;
                        break;
                    case "up":
                        card.up = s;
                        break;
                    case "cond":
                        if (s != null)
                        {
                            int.TryParse(s, out card.cond);
                        }
                        break;
                    case "condParam":
                        card.condParam = s;
                        break;
                    case "action":
                        // An empty cell is "" rather than null, so this falls through to TryParse,
                        // which leaves action at 0 for empty or non-numeric text.
                        if (s == null)
                        {
                            card.action = 0;
                            break;
                        }
                        else
                        {
                            int.TryParse(s, out card.action);
                        }
                        break;
                    case "passive":
                        card.passive = s;
                        break;
                    case "initialDeck":
                        if(s != null)
                            int.TryParse(s, out card.initialDeck);
                        break;
                    case "picture":
                        // The card/ prefix is added even to an empty cell, giving just "card/".
                        card.picture = "card/" + s;
                        break;
                }
            }
            allCardInformation.Add(card);
        }

        // The tips sheet is read with the same header-row scheme; only the ID and desc columns are
        // taken.
        columns = result.Tables["tips"].Columns.Count;
        rows = result.Tables["tips"].Rows.Count;

        for (int i = 2; i < rows; ++i)
        {
            tips t = new tips();
            for (int j = 0; j < columns; j++)
            {
                string s=result.Tables["tips"].Rows[i][j].ToString();
                switch (result.Tables["tips"].Rows[0][j].ToString())
                {
                    case "ID":
                        t.ID = s;
                        break;
                    case "desc":
                        t.desc = s;
                        break;
                }
            }
            allTips.Add(t);
        }
    }
}
