using Excel;            //Excel表
using System.Data;      //DataSet

public class monsterInformation
{
    public string ID;
    public string name;
    public int hp;
    public int atk;
    public int def;
    public int hit;
    public int dodge;
    public int crit;
    public int thorny;
    public int turnHP;
    public int resist;
    public int type;
    public string skillList;
    public string passiveList;
    public string image;
    public monsterInformation()
    {
    }
}

public class mSkillInformation
{
    public string ID;
    public string des;
    public int cold;
    public int weight;
    public string effectList;
    public string name;
    public string image;
    public mSkillInformation()
    {
    }
}
