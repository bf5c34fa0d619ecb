// A burning rock enemy; the giant snake's body kills it.
public class EnemyFlameRock : Enemy
{
}
