/// <summary>
/// Adds hero-only stats to the shared character stats: mana, card HP, per-turn mana, draw and hand
/// card counts, each with basic, passive and current values, some with temp.
/// </summary>
public class heroClass : characterClass
{
    public int basicMP;
    public int passiveMP;
    public int tempMP;
    public int currentMP;

    public int basicCardHP;
    public int passiveCardHP;
    public int tempCardHP;
    public int currentCardHP;
    public int basicTurnMP;
    public int passiveTurnMP;
    public int tempTurnMP;
    public int currentTurnMP;
    public int basicDrawCardNum;
    public int passiveDrawCardNum;
    public int currentDrawCardNum;
    public int basicHandCardNum;
    public int passiveHandCardNum;
    public int currentHandCardNum;
}
