/// <summary>
/// Mutable stat holder for health, damage and gold, set once through the constructor.
/// </summary>
public class Player
{
    public int Hp;
    public int Dmg;
    public int Gold;

    
    public Player(int Health, int Damage, int Money)
    {
        Hp = Health;
        Dmg = Damage;
        Gold = Money;
    }
}
