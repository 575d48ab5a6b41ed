// Level 3's ability prefabs and the computer opponents that cast them. Each prefab carries the tag and the
// children its script indexes; art and sound are blank placeholders, effects are short particle bursts that
// remove themselves. The AI casters sit in the level side by side and each removes itself outside its mode:
// A_tournamentAI in the campaign (MapMenuMode 0), A_QuickMatchAI in a quick match (MapMenuMode 1).
// A_quickMatch_AI, an older copy of A_tournamentAI, is not put in the level (it would cast every ability twice).
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    static void MatchAbilities(A_AbilProc proc)
    {
        GameObject guard = AbilFx("GuardHighlight"), fall = AbilFx("FallPFX"), wreck = AbilFx("DestroyPFX"), parts = AbilFx("DestroyParts");
        GameObject highlightL = AbilFx("HighlightLeft"), highlightR = AbilFx("HighlightRight");

        // 4 extra ball (also the cannon's ball)
        var ball = AbilObj("BallPrefab", "Ball");
        var b = ball.AddComponent<A_Ball>();
        b.FakeBallPrefab = AbilObj("FakeBallPrefab");
        b.FakeBallPrefab.AddComponent<A_FakeBall>();
        b.MyFirePrefab = AbilFire("BallFirePrefab");
        b.NewBallInGame = Silence; b.GOAL_Sound = Silence;
        var portMe = ball.AddComponent<A_Portal_Me>();
        portMe.portIN = AbilFx("PortIN"); portMe.portOUT = AbilFx("PortOUT");
        proc.BallPref = Prefab(ball);

        // 0 mine: child 0 blinks
        var mine = AbilObj("Mine", null, "Light");
        mine.AddComponent<A_MineProc>().Beep = Silence;
        proc.MinePref = Prefab(mine);

        // 1 shield, 2 speed-up (its particles tell when it may go), 14 Sparta: they follow their cow
        proc.ShldPref = Prefab(AbilObj("Shield")); proc.ShldPref.AddComponent<A_Shield>();
        var speed = AbilObj("SpeedUp");
        speed.AddComponent<ParticleSystem>();
        speed.AddComponent<A_SpeedUp>();
        proc.SpeedPref = Prefab(speed);
        proc.SpeedPrefFX = AbilFx("SpeedUpFX");
        proc.SpartaPref = Prefab(AbilObj("Sparta")); proc.SpartaPref.AddComponent<_A_sparta>();

        // 3 glue, 5 block, 10 firewall, 15 cage: the tags the other abilities look for
        var glue = AbilObj("Glue", "Gluer");
        glue.AddComponent<A_Glue>().Put = Silence;
        proc.GluePref = Prefab(glue);
        proc.BlockPref = Prefab(AbilObj("Block", "Block")); proc.BlockPref.AddComponent<A_block>();
        proc.FirewallPref = Prefab(AbilObj("Firewall", "Firewall")); proc.FirewallPref.AddComponent<A_Firewall>();
        proc.CagePref = Prefab(AbilObj("Cage", "JustDestructable"));
        var cage = proc.CagePref.AddComponent<A_Cage>();
        cage.CageFallPFX_prefab = fall; cage.FallSound = Silence;

        // 7 meteor, its smoke trail and crater
        var meteor = AbilObj("Meteor");
        var crater = AbilObj("Crater");
        crater.AddComponent<A_carter>().meteorBeng = Silence;
        meteor.AddComponent<A_Meteor>().CraterPref = Prefab(crater);
        proc.MeteorPref = Prefab(meteor);
        var smoke = AbilObj("MeteorSmoke");
        smoke.AddComponent<ParticleSystem>();
        smoke.AddComponent<A_MeteorSmoke>();
        smoke.AddComponent<AutoDestroyPFX>();
        proc.MeteorSmokePref = Prefab(smoke);

        // 9 portal: the entry (tag Portal) opens its exit, which must not carry the tag
        var exit = AbilObj("PortalOut");
        exit.AddComponent<ParticleSystem>();
        exit.AddComponent<A_portalOutDestr>();
        var portal = AbilObj("Portal", "Portal");
        portal.AddComponent<ParticleSystem>();
        portal.AddComponent<A_Portal>().OutPortalPrefab = Prefab(exit);
        proc.PortalPref = Prefab(portal);

        // 11 rain
        var rain = AbilObj("Rain").AddComponent<A_Raining>();
        rain.FlashPrefab = AbilObj("Lightning");
        Prefab(rain.FlashPrefab);
        rain.FlashTex = new Material();
        rain.FlashRain = Fill(5, i => Silence);
        proc.RainPref = Prefab(rain.gameObject);

        // 13 fans: renderer on the root, children 0 (cap), 2 and 3 (hands), 4 (fire), 5 (banner)
        var fan = AbilObj("Fan", null, "Cap", "Scarf", "LeftHand", "RightHand", "Fire", "Banner");
        var fanFire = fan.transform.GetChild(4).gameObject.AddComponent<ParticleSystem>();
        fanFire.playOnAwake = false; fanFire.enableEmission = false;
        var f = fan.AddComponent<A_PlayerFAN>();
        f.Highlight_left = highlightL; f.Highlight_right = highlightR;
        f.Team1mtrl = new Material(); f.Team2mtrl = new Material();
        f.FlagTeam1Pref = Prefab(AbilObj("FanFlag1")); f.FlagTeam2Pref = Prefab(AbilObj("FanFlag2"));
        proc.FansPrefab = Prefab(fan);

        // 16 cannon: child 0 turns, child 1 is the muzzle (particles)
        var canon = AbilObj("Canon", null, "Barrel", "Muzzle");
        canon.transform.GetChild(1).gameObject.AddComponent<ParticleSystem>().playOnAwake = false;
        var c = canon.AddComponent<A_Canon>();
        c.ballPrefab = ball; c.GuardHighlight = guard; c.CageFallPFX_prefab = fall; c.DestroyPFX = wreck; c.DestroyParts = parts;
        c.FallSound = Silence; c.shut = Fill(4, i => Silence); c.DestrSnd = Fill(3, i => Silence);
        proc.CanonPref = Prefab(canon);

        // 18 cow: children 1 and 2 are the legs; a blob shadow under it
        var cow = AbilObj("Cow", "Cow", "Body", "LegsFront", "LegsBack", "Shadow");
        cow.transform.GetChild(3).renderer.sharedMaterial = new Material();
        cow.transform.GetChild(3).gameObject.AddComponent<A_shadow>();
        var cw = cow.AddComponent<A_Cow>();
        cw.Moo = Fill(4, i => Silence); cw.FallSound = Silence; cw.CageFallPFX_prefab = fall;
        cw.MyFirePrefab = AbilFire("CowFirePrefab");
        proc.CowPref = Prefab(cow);

        // 19 UFO (child 0: the beam), 20 bomber and its bombs: FlyingTarg for the rocket launcher
        var ufo = AbilObj("UFO", "FlyingTarg", "Beam");
        ufo.transform.GetChild(0).gameObject.AddComponent<ParticleSystem>();
        ufo.AddComponent<A_UFO>();
        proc.UfoPref = Prefab(ufo);
        var bomb = AbilObj("Bomb");
        bomb.AddComponent<A_bomb>();
        var plane = AbilObj("Plane", "FlyingTarg");
        plane.AddComponent<A_Plane>().BombPrefab = Prefab(bomb);
        proc.PlanePref = Prefab(plane);

        // 21 rocket launcher, its rockets, their trails and the smoke of a hit aircraft
        var smokeHit = AbilObj("MilitaryFire");
        smokeHit.AddComponent<ParticleSystem>();
        smokeHit.AddComponent<A_MilitaryFireing>();
        smokeHit.AddComponent<AutoDestroyPFX>();
        var rocket = AbilObj("Rocket");
        var rf = rocket.AddComponent<A_RoketFly>();
        rf.AmilitaryFire = Prefab(smokeHit); rf.DestroyFog = AbilFx("DestroyFog"); rf.DestroyParts = parts; rf.DestrSnd = Fill(2, i => Silence);
        var trail = AbilFx("RocketTrail");
        trail.AddComponent<A_RocketPFX>();
        var gun = AbilObj("RocketGun");
        var rg = gun.AddComponent<A_RocketGun>();
        rg.Rocket = Prefab(rocket); rg.RocketPFX = trail; rg.GuardHighlight = guard; rg.CageFallPFX_prefab = fall;
        rg.DestroyPFX = wreck; rg.DestroyParts = parts; rg.DestrSnd = Fill(2, i => Silence); rg.Launcher = Silence; rg.FallSound = Silence;
        proc.RocketPref = Prefab(gun);

        // 22 tornado: child 1 raises the dust
        var tornado = AbilObj("Tornado", "Tornado", "Funnel", "Dust");
        tornado.transform.GetChild(1).gameObject.AddComponent<ParticleSystem>();
        var t = tornado.AddComponent<A_Tornado>();
        t.Highlight_left = highlightL; t.Highlight_right = highlightR;
        proc.TornadoPref = Prefab(tornado);

        // 23 turret: child 2 is the muzzle flash
        var bullet = AbilObj("Bullet");
        bullet.AddComponent<A_TurretBlt>();
        var turret = AbilObj("Turret", "TheTuret", "Base", "Gun", "Flash");
        var tu = turret.AddComponent<A_Turret>();
        tu.bullet = Prefab(bullet); tu.bulletPopad = AbilFx("BulletHit"); tu.GuardHighlight = guard; tu.CageFallPFX_prefab = fall;
        tu.DestroyPFX = wreck; tu.DestroyParts = parts; tu.FallSound = tu.ShootSnd = Silence;
        tu.DestrSnd = Fill(2, i => Silence); tu.popadSnd = Fill(3, i => Silence);
        proc.TurretPref = Prefab(turret);

        // the computer opponent: the same prefabs under the same field names, as the inspector wires them
        AbilWire(proc, Add<A_tournamentAI>("TournamentAI"));
        AbilWire(proc, Add<A_QuickMatchAI>("QuickMatchAI"));
    }

    // A visible object with optional tag and children (each with a renderer), still in the scene: Prefab() it when done.
    static GameObject AbilObj(string name, string tag = null, params string[] children)
    {
        var g = Obj(name, null, tag);
        g.AddComponent<MeshRenderer>();
        foreach (var child in children) Obj(child, g.transform).AddComponent<MeshRenderer>();
        return g;
    }

    // An effect prefab: a short burst of particles that removes itself once they are gone.
    static GameObject AbilFx(string name)
    {
        var g = Obj(name);
        var p = g.AddComponent<ParticleSystem>();
        p.loop = false; p.duration = 0.3f;
        g.AddComponent<AutoDestroyPFX>();
        return Prefab(g);
    }

    static ParticleSystem AbilFire(string name)
    {
        return Prefab(Obj(name)).AddComponent<ParticleSystem>();
    }

    static void AbilWire(A_AbilProc proc, MonoBehaviour caster)
    {
        foreach (var field in caster.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (field.FieldType == typeof(GameObject))
                field.SetValue(caster, typeof(A_AbilProc).GetField(field.Name).GetValue(proc));
    }
}
