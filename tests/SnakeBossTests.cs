using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SnakeBossTests
{
    readonly Scene _scene = new Scene();
    readonly SnakeBoss _boss;
    readonly Player _player;

    public SnakeBossTests()
    {
        _boss = _scene.boss;
        _player = _scene.player;
        _scene.Run(Scene.Frame);
    }

    int Triggered(string trigger)
    {
        return _boss.animator.triggers.Count(name => name == trigger);
    }

    static bool TownMusicQueued(Scene scene)
    {
        return scene.RunUntil(() => MusicController.instance.queue.Contains(MusicQueue.Town), 5f);
    }

    [Fact]
    public void WakeUpRoarsScaresTheVillagersAndTurnsOnTheTriggers()
    {
        Assert.False(_scene.charge.GetComponent<Collider>().enabled);
        _boss.StartWakeUp();

        Assert.Equal(new[] { "WakeUp", "Roar" }, _boss.animator.triggers);
        Assert.Equal(StickmanVariant.Scared, _boss.scientist.stickman.variant);
        Assert.True(_scene.charge.GetComponent<Collider>().enabled);
        Assert.DoesNotContain(_boss.evilBushlings, bushling => bushling);
        _scene.Run(1.1f);
        Assert.Equal(0f, Letterbox.instance.blackness);
    }

    [Fact]
    public void ChaseMovesOnSwayingTheBodyWithSegmentsInRhythm()
    {
        Transform body = _boss.snakeBody.transform;
        float start = Time.time;
        _boss.StartMoving();

        Assert.True(_scene.RunUntil(() => body.position.z < 90.6f, 1f));
        _scene.Run(0.6f);
        Assert.True(body.position.z > 93f && _boss.snakeParts[0].move);
        _scene.Run(0.5f);
        Assert.False(_boss.snakeParts[0].move);
        Assert.Equal(2f * (Time.time - start), _boss.transform.position.x, 0.05f);
        _scene.Run(0.4f);
        Assert.True(_boss.snakeParts[0].move);
        Assert.Equal(2, _boss.GetComponent<AudioSource>().played.Count);
    }

    [Fact]
    public void PlayerAtTheChargeTriggerMakesTheBossHissThenCharge()
    {
        _boss.StartMoving();
        Scene.Trigger("OnTriggerEnter", _scene.charge, _player);
        Assert.Equal(60f / 2.5f, _boss.speedCharge);
        Assert.Equal(new Vector3(15f, 0f, 100f), _boss.chargePoint);

        _scene.Run(0.3f);
        Assert.Equal(1, Triggered("Charge"));
        Vector3 hissed = _boss.transform.position;
        _scene.Run(1.1f);
        Assert.Equal(hissed, _boss.transform.position);
        _scene.Run(0.2f);
        Assert.True(_boss.isCharge);
        _scene.Run(1.3f);
        Assert.True(!_boss.isCharge && _boss.isMove);
        Assert.True(Vector3.Distance(_boss.chargePoint, _boss.transform.position) < 0.5f);
    }

    [Fact]
    public void ChargeTriggerFiresOnceAndADeadBossDoesNotHiss()
    {
        Scene.Trigger("OnTriggerEnter", _scene.charge, _player);
        _scene.Run(0.3f);
        Scene.Trigger("OnTriggerEnter", _scene.charge, _player);
        _scene.Run(0.3f);
        _boss.isDead = true;
        _boss.StartHissCharge();

        Assert.Equal(1, Triggered("Charge"));
    }

    [Fact]
    public void BodyBreaksRocksAndFencesAndKillsFlameRocks()
    {
        _scene.Hit(_scene.rocks);
        _scene.Hit(_scene.fence);
        _scene.Hit(_scene.flameRock);
        Rigidbody piece = _scene.fence.fences[0].GetComponent<Rigidbody>();
        _scene.Run(Scene.Frame);

        Assert.DoesNotContain(_scene.rocks.rocks, rock => rock);
        Assert.True(_scene.rocks.particleRocks2.GetComponent<ParticleSystem>().isPlaying && _scene.fence.particleSmoke.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(new Vector3(0f, 25f, 0f), piece.force);
        Assert.DoesNotContain(_scene.fence.fences, fence => fence);
        Assert.False(_scene.flameRock);
        Assert.Equal(2, _scene.body.GetComponent<AudioSource>().played.Count);
    }

    [Fact]
    public void BodyHurtsThePlayer50WhileChargingElseFastChargesAndKills()
    {
        _boss.isCharge = true;
        _scene.Hit(_player);
        Assert.Equal(50f, _player.health);

        _boss.isCharge = false;
        _scene.Hit(_player);
        Assert.Equal(1, Triggered("FastCharge"));
        Assert.False(_player.canMove);
        _scene.Run(0.2f);
        Assert.False(_player.isDead);
        _scene.Run(0.1f);
        Assert.True(_player.isDead);
    }

    [Fact]
    public void BodyOfADeadBossSparesThePlayerAndABareSnakeRockIsNoMatter()
    {
        _boss.isDead = true;
        _scene.Hit(_player);
        _scene.Run(0.3f);
        Assert.True(_player.health == 100f && _player.canMove);

        var log = new StringWriter();
        Console.SetOut(log);
        _scene.Hit(new GameObject("BareRock") { tag = "SnakeRock" }.transform);
        Assert.Empty(log.ToString());
    }

    [Fact]
    public void BatteryReachedByTheSnakeIsGoneAQuarterSecondLaterAndOthersLeaveItBe()
    {
        Scene.Trigger("OnTriggerEnter", _scene.battery, _player);
        Assert.True(_scene.battery.collider.enabled);

        Scene.Trigger("OnTriggerEnter", _scene.battery, _scene.head);
        Assert.False(_scene.battery.collider.enabled);
        _scene.Run(0.2f);
        Assert.True(_scene.battery);
        _scene.Run(0.1f);
        Assert.False(_scene.battery);
    }

    [Fact]
    public void KillZoneHurtsThePlayerOnlyWhileInside()
    {
        Scene.Trigger("OnTriggerEnter", _boss.killZone, _player);
        _boss.CheckKillZone();
        Scene.Trigger("OnTriggerExit", _boss.killZone, _player);
        _boss.CheckKillZone();

        Assert.Equal(50f, _player.health);
    }

    [Fact]
    public void FinalChargeLungesAgainAndAgainUntilItEatsTheBarrelThePlayerHidesIn()
    {
        _boss.StartWakeUp();
        _boss.isFinalCharge = true;
        _boss.StartMoving();
        Scene.Trigger("OnTriggerEnter", _scene.battery, _player);
        _scene.Run(3f);
        Assert.False(_boss.isDead);
        Scene.Trigger("OnTriggerExit", _scene.battery, _player);
        _scene.Run(11f);
        Assert.True(Triggered("Rearup") >= 5 && !_boss.isDead);
        Assert.InRange(_boss.transform.position.x, 30f, 35f);

        Scene.Trigger("OnTriggerEnter", _scene.battery, _player);
        Assert.True(_scene.RunUntil(() => _boss.isDead, 4f));
        Assert.Equal("Eat", _boss.animator.triggers.Last());
        _scene.Run(1f);
        Assert.Equal(StickmanVariant.Scared, _boss.farmer.stickman.variant);
        Scene.Trigger("OnTriggerEnter", _scene.battery, _scene.head);
        _scene.Run(0.5f);
        Assert.Equal(StickmanVariant.Angry, _boss.farmer.stickman.variant);

        Assert.True(TownMusicQueued(_scene));
        Assert.Equal(new Vector3(59f, -1.4f, 100f), _scene.pages.transform.position);
        Assert.True(_boss.snakeBody.GetComponent<Rigidbody>().isKinematic);
        Assert.True(_boss.scientist.stickman.variant == StickmanVariant.Happy && !_boss.scientist.speechTrigger.ignore && _boss.scientist.speechTrigger.useIdleText);
        Assert.False(_boss.snakeSection.gameObject.activeInHierarchy);
        Assert.Equal(new[] { MusicQueue.Town }, MusicController.instance.queue);
    }

    [Fact]
    public void DeathCompletesWithoutPageFragments()
    {
        var scene = new Scene();
        UnityEngine.Object.Destroy(scene.pages.gameObject);
        UnityEngine.Object.Destroy(scene.battery.gameObject);
        scene.Run(Scene.Frame);
        scene.boss.StartCoroutine(scene.boss.DeathSequence());

        Assert.True(TownMusicQueued(scene));
    }

    [Fact]
    public void CrumblingRockIsGoneShowsItsParticlesAndDisablesTheSnakeHole()
    {
        _scene.crumble.OnDeath();

        Assert.False(_scene.crumble);
        Assert.True(_scene.crumble.particles.activeInHierarchy);
        Assert.False(_scene.crumble.snakehole.enabled);
    }
}
