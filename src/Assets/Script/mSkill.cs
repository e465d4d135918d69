/// <summary>
/// A monster skill with an extra int cold2; the copy constructor copies each listed field from
/// another skill.
/// </summary>
public class mSkill:mSkillInformation
{
    public int cold2;

    public mSkill()
    {
    }
    public mSkill(mSkill m)
    {
        ID = m.ID;
        des = m.des;
        cold = m.cold;
        weight = m.weight;
        effectList = m.effectList;
        name = m.name;
        image = m.image;
        cold2 = m.cold2;
    }
}
