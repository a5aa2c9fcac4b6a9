using System.IO;
using UnityEngine;
using Xunit;

// Each test plays the example's scene through the stand-in's frame steps.
public class GameTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts from a freshly built scene
	/// with no held input.
	/// </summary>
	public GameTests() { Scene.Build(); }

	/// <summary>
	/// With the default, ten steps are five seconds of game time.
	/// </summary>
	static void Steps(int count, float deltaTime = 0.5f) {
		for(int i = 0; i < count; i++) Engine.Step(deltaTime);
	}

	static Mesh MeshOf(Component c) { return c.gameObject.GetComponent<MeshFilter>().mesh; }
	static string At(Component c) { return c.transform.position.ToString(); }
	static float Angle() { return Scene.gun.transform.rotation.eulerAngles.z; }

	/// <summary>
	/// With no step before it, this one step runs the gun's Start and its first Update together;
	/// Fire1 stays held afterwards.
	/// </summary>
	static GameObject Fire() {
		Input.held.Add("Fire1");
		Steps(1);
		return Scene.gun.currentBall;
	}

	/// <summary>
	/// The impact goes on the y axis of impactForceSum; a null body stands for touching something
	/// without a Rigidbody.
	/// </summary>
	static void Contact(Component c, Rigidbody body, float impact = 0) {
		c.gameObject.SendMessage("OnCollisionEnter", new Collision { rigidbody = body, impactForceSum = new Vector3(0, impact) });
	}

	static void Hit(float impact, float mass = 1) {
		// Each call leaves a new Rock object in play; its mass is the second factor in the damage
		// the asserts expect.
		Rigidbody body = new GameObject("Rock", typeof(Rigidbody)).rigidbody;
		body.mass = mass;
		Contact(Scene.target, body, impact);
	}

	static string Drawn() {
		StringWriter drawn = new StringWriter();
		System.Console.SetOut(drawn);
		Engine.Draw();
		return drawn.ToString();
	}

	[Fact]
	public void Sprite2DCutsTheSheetRegionIntoAQuadSizedInPixels() {
		Steps(1);
		Mesh middle = MeshOf(Scene.middle), lowerLeft = MeshOf(Scene.lowerLeft);
		Assert.Equal("(-0.417, -0.417, 0)", middle.vertices[0].ToString());
		Assert.Equal("(0.833, 0, 0)", lowerLeft.vertices[3].ToString());
		Assert.Equal("(0.25, 1)", middle.uv[3].ToString());
	}

	[Fact]
	public void Sprite2DGizmoIsATranslucentBlueCubeOverItsBounds() {
		Steps(1);
		Assert.Contains("Gizmos.DrawCube (2, 2, 0) size (0.833, 0.833, 0) RGBA(0, 0, 1, 0.3)", Drawn());
	}

	[Fact]
	public void AnimationMovesOneFrameRightEachPeriodAndLoops() {
		Steps(3, 0.25f);
		Assert.Equal(0.25f, MeshOf(Scene.animation).uv[0].x);
		Steps(3, 0.25f);
		Assert.Equal(0, MeshOf(Scene.animation).uv[0].x);
	}

	[Fact]
	public void AnimationWithoutLoopStopsOnItsLastFrame() {
		Scene.animation.isLoop = false;
		Steps(12, 0.25f);
		Assert.Equal(0.75f, MeshOf(Scene.animation).uv[0].x);
	}

	[Fact]
	public void SpriteIsATwentyUnitQuadShowingItsWholeMaterial() {
		Steps(1);
		Assert.Equal("(10, 10, 0) (1, 1)", MeshOf(Scene.sprite).vertices[3] + " " + MeshOf(Scene.sprite).uv[3]);
		Assert.Equal("Blank", Scene.sprite.gameObject.GetComponent<MeshRenderer>().sharedMaterial.name);
	}

	[Fact]
	public void AutoDestroyRemovesItsObjectOneSecondAfterStart() {
		// The clone is in play but not started. The first step below starts it at 0.5 s, so one
		// second later is the third step: still there at 1.0 s, gone at 1.5 s.
		Object particle = Object.Instantiate(Scene.gun.ballPrefab.GetComponent<BallControl>().particlePrefab, Vector3.zero, Quaternion.identity);
		Steps(2);
		Assert.True(particle != null);
		Steps(1);
		Assert.True(particle == null);
	}

	[Fact]
	public void ArrowsTurnTheLauncherWithinZeroToNinetyAndWinOverFire1() {
		Steps(1);
		// Both buttons are held, yet no ball is expected. Two 0.5 s steps take the angle from 45
		// to 75, 30° a second. Four more would reach 135 but stop at 90. Twelve steps with UpArrow
		// (6 s) reach 0 and stop there.
		Input.held.UnionWith(new[] { "DownArrow", "Fire1" });
		Steps(2);
		Assert.Equal(75, Angle());
		Assert.True(Scene.gun.currentBall == null);
		Steps(4);
		Assert.Equal(90, Angle());
		Input.held.Remove("DownArrow");
		Input.held.Add("UpArrow");
		Steps(12);
		Assert.Equal(0, Angle());
	}

	[Fact]
	public void Fire1LaunchesOneSpinningBallAlongTheLauncherAtATime() {
		GameObject ball = Fire();
		Assert.Equal("(-8, -3, 0) (35.355, 35.355, 0)", At(ball.transform) + " " + ball.rigidbody.velocity);
		Assert.True(ball.rigidbody.angularVelocity.z > 0);
		Steps(1);
		Assert.Same(ball, Scene.gun.currentBall);
		Object.Destroy(ball);
		Steps(1);
		// Destroying the ball lets the next step launch another, Fire1 still being held.
		Assert.True(Scene.gun.currentBall != null);
	}

	[Fact]
	public void ABallTouchingNoRigidbodyIsRemovedAfterLimitTime() {
		GameObject ball = Fire();
		Contact(ball.transform, null);
		// After ten steps (5 s) the ball is still there, and after the eleventh it is gone, so the
		// limit falls after 5 s and by 5.5 s.
		Steps(10);
		Assert.True(ball != null);
		Steps(1);
		Assert.True(ball == null);
	}

	[Fact]
	public void ABallHittingARigidbodyPushesBodiesAwayAndLeavesParticles() {
		GameObject ball = Fire();
		Contact(ball.transform, Scene.target.rigidbody);
		Vector3 push = Scene.target.rigidbody.velocity;
		Assert.True(push.x > 0 && push.y > 0 && ball == null);
		// The particle clone is expected where the ball was, which is still the launch point since
		// nothing moved it.
		Assert.Contains(Engine.objects, go => go.name == "Particle(Clone)" && At(go.transform) == "(-8, -3, 0)");
	}

	[Fact]
	public void AHitCostsImpactTimesMassAndNoHPLeftRemovesTheObject() {
		Contact(Scene.target, null, 50);
		// A contact with no body leaves 150. Each 50-impact hit at mass 2 costs 100: first 150 to
		// 50, then below zero, which destroys the target.
		Assert.Equal(150, Scene.target.hp);
		Hit(50, 2);
		Assert.Equal(50, Scene.target.hp);
		Hit(50, 2);
		Assert.True(Scene.target == null);
	}

	[Fact]
	public void ADestroyedTargetReappearsAtTargetPosFiveSecondsLater() {
		Hit(150);
		// Nine steps are 4.5 s with no CheckHP found, the prefab being out of play; the tenth
		// reaches 5 s and the new target stands at TargetPos (8, 0).
		Steps(9);
		Assert.Null(Object.FindObjectOfType(typeof(CheckHP)));
		Steps(1);
		Assert.Equal("(8, 0, 0)", At((CheckHP)Object.FindObjectOfType(typeof(CheckHP))));
	}

	[Fact]
	public void AnUntaggedObjectWithNoHPLeftGoesWithoutARespawn() {
		// With any tag but Target, no new target is expected, even after 6 s.
		Scene.target.gameObject.tag = "Untagged";
		Hit(150);
		Steps(12);
		Assert.Null(Object.FindObjectOfType(typeof(CheckHP)));
	}

	[Fact]
	public void TheLabelShowsTheCurrentTargetsHP() {
		Steps(1);
		// A 100 hit leaves 50; then a 50 hit empties it, and 5 s later the label shows the fresh
		// target at 150.
		Hit(100);
		Assert.Contains("Target HP: 50", Drawn());
		Hit(50);
		Steps(10);
		Assert.Contains("Target HP: 150", Drawn());
	}

	[Fact]
	public void InstanceIsTheGameManagerInPlayOrANewBareOne() {
		Assert.Same(Scene.manager, GameManager.Instance);
		Object.Destroy(Scene.manager.gameObject);
		// Once destroyed, the manager compares equal to null, so Instance is expected to make a
		// bare one with no targetHP.
		Assert.True(GameManager.Instance != null && GameManager.Instance.targetHP == null);
	}

	[Fact]
	public void LoadNextLevelLoadsTheNextAndLevelZeroAfterTheLast() {
		Scene.manager.LoadNextLevel();
		Scene.manager.LoadNextLevel();
		// levelCount is 3 from Build, so two calls go from 0 to 2 and the third wraps to 0.
		Assert.Equal(2, Application.loadedLevel);
		Scene.manager.LoadNextLevel();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheCloudEasesAlongXToEndPosAndBack() {
		Steps(2, 1.25f);
		// -5.196 is -6 plus 12 × 0.067, which is what easeInOutCirc gives a quarter of the way
		// along.
		Assert.Equal("(-5.196, 4, 0)", At(Scene.cloud.transform));
		Steps(3, 1.25f);
		Assert.Equal("(6, 4, 0)", At(Scene.cloud.transform));
		Steps(4, 1.25f);
		Assert.Equal("(-6, 4, 0)", At(Scene.cloud.transform));
	}
}
