using System.Linq;
using UnityEngine;
using Rooster;
using Xunit;
using Object = UnityEngine.Object;

// The tests share the engine's one scene: they run one at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private readonly Paddle paddle;
    private readonly GameObject ball;

    public GameTests()
    {
        Host.Clear();
        Program.BuildGame();
        Program.Run(Program.FrameTime);
        paddle = SingletonGame<Paddle>.Instance;
        ball = Object.FindObjectOfType<Ball>().gameObject;
    }

    Vector2 Launch()
    {
        Host.ReleaseKey(KeyCode.Mouse0);
        Program.Run(Program.FrameTime);
        return Velocity();
    }

    Vector2 Velocity()
    {
        return ball.GetComponent<Rigidbody2D>().velocity;
    }

    bool[] BrickTriggers()
    {
        return Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.tag == "Breakable").Select(c => c.isTrigger).Distinct().ToArray();
    }

    BrickItem Catch(BrickItemType type)
    {
        var prefab = SingletonGame<LevelManager>.Instance.brickItems.First(i => i.name == type.ToString());
        var item = PoolUtils.Spawn<BrickItem>(prefab.transform, new Vector3(0, -3, 0), Quaternion.identity);
        Program.RunUntil(() => !item.gameObject.activeSelf);
        return item;
    }

    [Fact]
    public void BallRidesThePaddleUntilReleasedThenBouncesByTheSideItHits()
    {
        Input.mousePosition = new Vector3(2, 0, 0);
        Program.Run(Program.FrameTime);
        Assert.Equal(1.5f, ball.transform.position.x);
        NGUIManager.isShow = true;
        Input.mousePosition = new Vector3(-2, 0, 0);
        Assert.Equal(new Vector2(), Launch());
        Assert.Equal(2f, paddle.transform.position.x);
        NGUIManager.isShow = false;
        Assert.Equal(new Vector2(3, 5), Launch());
        Host.Contact(ball, paddle.gameObject);
        Assert.Equal(new Vector2(-3, 5), Velocity());
        ball.transform.position = new Vector3(-1, 0, 0);
        Host.Contact(ball, paddle.gameObject);
        Assert.Equal(new Vector2(3, 5), Velocity());
    }

    [Fact]
    public void BricksShowTheirHitSpritesBreakIntoItemsAndTheLastClearsTheLevel()
    {
        Launch();
        var bricks = Object.FindObjectsOfType<Brick>();
        var sprite = bricks[0].GetComponent<tk2dSprite>();
        Host.Contact(ball, bricks[0].gameObject);
        Assert.Equal("brick_red_cracked", sprite.spriteName);
        Host.Frame(0.2f);
        Assert.Equal(0.4f, bricks[0].transform.localScale.x, 3);
        Host.Frame(0.2f);
        Assert.Equal(0.5f, bricks[0].transform.localScale.x, 3);
        Host.Contact(ball, bricks[0].gameObject);
        Assert.Equal("brick_red_broken", sprite.spriteName);
        Host.Contact(ball, bricks[0].gameObject);
        Assert.False(bricks[0]);
        Assert.Single(Object.FindObjectsOfType<BrickItem>());
        Assert.Contains(Object.FindObjectsOfType<ExplosionAI>(), e => e.name.StartsWith("[Explosion]"));
        Assert.Equal(1, SingletonGame<GameManager>.Instance.brokenBricks);

        var bullet = PoolUtils.Spawn<Bullet>("Bullet", new Vector3(), Quaternion.identity);
        Host.Contact(bullet.gameObject, bricks[1].gameObject);
        Assert.False(bullet.gameObject.activeSelf);
        Assert.False(bricks[1]);
        Host.Contact(ball, bricks[2].gameObject);
        Assert.Equal(0, GameSharePref.GetMaxLevel());
        Host.Contact(ball, bricks[3].gameObject);
        Assert.Equal(1, GameSharePref.GetMaxLevel());
    }

    [Fact]
    public void CaughtItemsApplyTheirEffectForTheirTimeAndGoBackToThePool()
    {
        Launch();
        var coin = Catch(BrickItemType.Coin);
        coin = PoolUtils.Spawn<BrickItem>(coin.transform, new Vector3(), Quaternion.identity);
        Host.Frame(0.2f);
        Assert.Equal(-1f, coin.transform.position.y, 3);
        Program.RunUntil(() => !coin.gameObject.activeSelf);
        Assert.Same(coin, Catch(BrickItemType.Coin));
        Catch(BrickItemType.Life);
        Assert.Equal(3, paddle.coins);
        Assert.Equal(1, paddle.lives);
        Catch(BrickItemType.Expand);
        Assert.Equal(200f / 150, paddle.transform.localScale.x, 3);
        Catch(BrickItemType.ProtectedShield);
        Catch(BrickItemType.Rocket);
        Assert.True(paddle.shield.activeSelf);
        Assert.Equal(new[] { true }, BrickTriggers());
        Assert.Single(ball.GetComponent<Ball>().trails, t => t.activeSelf);
        Program.Run(2.1f);
        Assert.Equal(1f, paddle.transform.localScale.x);
        Assert.False(paddle.shield.activeSelf);
        Assert.Equal(new[] { false }, BrickTriggers());
        Assert.DoesNotContain(ball.GetComponent<Ball>().trails, t => t.activeSelf);
        Catch(BrickItemType.Collapse);
        Assert.Equal(100f / 150, paddle.transform.localScale.x, 3);
    }

    [Fact]
    public void X3AddsTwoMovingBallsAndBulletsFlyUpToTheBound()
    {
        Launch();
        Catch(BrickItemType.X3);
        var balls = Object.FindObjectsOfType<Ball>();
        Assert.Equal(3, balls.Length);
        Assert.All(balls, b => Assert.Equal(5, b.GetComponent<Rigidbody2D>().velocity.y));
        Catch(BrickItemType.BulletFire);
        Program.Run(0.3f);
        var bullets = Object.FindObjectsOfType<Bullet>();
        Assert.NotEmpty(bullets);
        Assert.All(bullets, b => Assert.True(b.transform.position.y > paddle.transform.position.y));
        Program.Run(2.5f);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
    }

    [Fact]
    public void ElectricBallShowsThreeSpritesThenExplodes()
    {
        Launch();
        var electric = Object.FindObjectOfType<BallElectric>().gameObject;
        var shown = Enumerable.Range(0, 3).Select(i =>
        {
            Host.Contact(ball, electric);
            return electric.GetComponent<tk2dSprite>().spriteName;
        });
        Assert.Equal(new[] { "ball2", "ball3", "ball4" }, shown.ToArray());
        Host.Contact(ball, electric);
        Assert.False(electric);
        Assert.Single(Object.FindObjectsOfType<ExplosionAI>());
    }

    [Fact]
    public void BombDestroysOnlyTheBricksNearItOnTheBrickLayer()
    {
        Launch();
        var near = Program.MakeBrick(0.5f, 4);
        var far = Program.MakeBrick(0, 5.5f);
        var otherLayer = Program.MakeBrick(-0.5f, 4);
        otherLayer.layer = 0;
        var wall = Program.Make("Wall", 0, 3.5f);
        wall.layer = LayerMask.NameToLayer("Brick");
        wall.AddComponent<BoxCollider2D>();
        Program.Run(Program.FrameTime);
        Host.Contact(ball, Object.FindObjectOfType<Bomb>().gameObject);
        Assert.Null(Object.FindObjectOfType<Bomb>());
        Assert.False(near);
        Assert.True(far && otherLayer && wall);
        Assert.Equal(1, SingletonGame<GameManager>.Instance.brokenBricks);
    }

    [Fact]
    public void BallBreaksTheKey()
    {
        Launch();
        Host.Contact(ball, Object.FindObjectOfType<Key>().gameObject);
        Assert.Null(Object.FindObjectOfType<Key>());
        Assert.Single(Object.FindObjectsOfType<ExplosionAI>());
    }

    [Fact]
    public void ExplosionDespawnsASecondAfterEachSpawnAndIsReused()
    {
        var effect = PoolUtils.Spawn<ExplosionAI>("[Hit]Type1", new Vector3(), Quaternion.identity);
        Host.Frame(0.6f);
        Assert.True(effect.gameObject.activeSelf);
        Host.Frame(0.6f);
        Assert.False(effect.gameObject.activeSelf);
        Assert.Same(effect, PoolUtils.Spawn<ExplosionAI>("[Hit]Type1", new Vector3(), Quaternion.identity));
        Host.Frame(0.6f);
        Assert.True(effect.gameObject.activeSelf);
        Host.Frame(0.6f);
        Assert.False(effect.gameObject.activeSelf);
    }
}
