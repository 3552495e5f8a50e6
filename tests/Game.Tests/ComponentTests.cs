/*
 * Each test builds a small scene inside Play.Level and runs game time with Play.Do steps such as
 * wait, press and axis. It then checks a component's effect through positions, velocities,
 * rotations and text. GameObjects are captured from the level callback so the asserts can reach
 * them afterwards.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests
{
	static GameObject Make(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	[Fact]
	public void FPSWalkerWalksJumpsFallsAndThrowsSoftbodies()
	{
		GameObject walker = null;
		GameObject[] soft = new GameObject[2];
		Play.Level(() =>
		{
			// The ground's top is at y 0 (centre -0.5, height 1). A controller of height 2
			// standing on it has its centre at y 1, the value the walker settles to after the
			// first second.
			Make("Ground", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
			walker = Make("Walker", new Vector3(0, 3, 0));
			walker.AddComponent<CharacterController>();
			walker.AddComponent<FPSWalker>();
			for (int i = 0; i < 2; i++)
			{
				// The softbodies sit 20 or more units out, well away from the walker's path. Their
				// Softbody tag is what Fire1 is expected to act on.
				soft[i] = Make("Soft" + i, new Vector3(20 + 5 * i, 0.5f, 20));
				soft[i].tag = "Softbody";
				soft[i].AddComponent<Rigidbody>();
				soft[i].AddComponent<SphereCollider>();
			}
		});
		Play.Do("wait 1");
		Assert.Equal(1, walker.transform.position.y, 1);
		// One second of forward input should carry the walker to about z 6.
		Play.Do("axis Vertical 1 1");
		Assert.Equal(6, walker.transform.position.z, 0);
		Play.Do("press Jump", "wait 0.2");
		Assert.True(walker.transform.position.y > 2);
		Play.Do("wait 1.5");
		Assert.Equal(1, walker.transform.position.y, 1);
		// The first Fire1 must send soft[0] ahead of the walker at more than 3 units per second.
		// The second must do the same for soft[1] while it is still within 2 units of the walker,
		// so each press picks the next softbody.
		Play.Do("press Fire1");
		Assert.True(soft[0].transform.position.z > walker.transform.position.z);
		Assert.True(soft[0].rigidbody.velocity.z > 3);
		Play.Do("press Fire1");
		Assert.True(soft[1].rigidbody.velocity.z > 3);
		Assert.True(Vector3.Distance(soft[1].transform.position, walker.transform.position) < 2);
	}

	[Fact]
	public void SmoothFollowStaysBehindAndAboveItsTarget()
	{
		GameObject target = null, cam = null, idle = null;
		Play.Level(() =>
		{
			target = Make("Target", Vector3.zero);
			// Turned 90 degrees about y, the target's back points along -x. A follower ending at
			// (-10, 5, 0) therefore sits 10 behind and 5 above it, facing +x.
			target.transform.rotation = Quaternion.Euler(0, 90, 0);
			cam = Make("Camera", new Vector3(0, 0, -3));
			cam.AddComponent<SmoothFollow>().target = target.transform;
			idle = Make("Idle", new Vector3(1, 2, 3));
			// A SmoothFollow with no target must leave its object exactly where it was placed.
			idle.AddComponent<SmoothFollow>();
		});
		Play.Do("wait 5");
		Assert.Equal(-10, cam.transform.position.x, 1);
		Assert.Equal(5, cam.transform.position.y, 1);
		Assert.Equal(0, cam.transform.position.z, 1);
		Assert.True(cam.transform.forward.x > 0.8f);
		Assert.Equal(new Vector3(1, 2, 3), idle.transform.position);
	}

	[Fact]
	public void SmoothLookAtTurnsTowardTheTarget()
	{
		GameObject smooth = null, sharp = null;
		Play.Level(() =>
		{
			GameObject target = Make("Target", new Vector3(10, 0, 0));
			smooth = Make("Smooth", Vector3.zero);
			// With gravity off, the rigidbody stays level with the target while it turns.
			// SmoothLookAt is also expected to set freezeRotation on it.
			smooth.AddComponent<Rigidbody>().useGravity = false;
			smooth.AddComponent<SmoothLookAt>().target = target.transform;
			sharp = Make("Sharp", Vector3.zero);
			SmoothLookAt look = sharp.AddComponent<SmoothLookAt>();
			look.target = target.transform;
			look.smooth = false;
		});
		// After one short step the non-smooth looker already faces +x, while the smooth one's
		// forward.x is still under 0.5. Two more seconds bring the smooth one round as well.
		Play.Do("wait 0.02");
		Assert.Equal(1, sharp.transform.forward.x, 3);
		Assert.True(smooth.transform.forward.x < 0.5f);
		Assert.True(smooth.rigidbody.freezeRotation);
		Play.Do("wait 2");
		Assert.Equal(1, smooth.transform.forward.x, 2);
	}

	[Fact]
	public void TimedObjectDestructorDestroysAfterItsTimeOut()
	{
		GameObject kept = null, gone = null, keptChild = null, goneChild = null;
		Play.Level(() =>
		{
			kept = Make("Detaching", Vector3.zero);
			keptChild = Make("Child", Vector3.zero);
			keptChild.transform.parent = kept.transform;
			TimedObjectDestructor t = kept.AddComponent<TimedObjectDestructor>();
			t.timeOut = 2;
			t.detachChildren = true;
			gone = Make("Whole", Vector3.zero);
			goneChild = Make("Child", Vector3.zero);
			goneChild.transform.parent = gone.transform;
			gone.AddComponent<TimedObjectDestructor>().timeOut = 2;
		});
		// The null checks rely on Unity-style equality, where a destroyed object compares equal to
		// null. At 1.9 seconds both objects must still be live, and at 2.1 both must be gone.
		Play.Do("wait 1.9");
		Assert.True(kept != null && gone != null);
		Play.Do("wait 0.2");
		Assert.True(kept == null && gone == null && goneChild == null);
		// With detachChildren the child outlives its parent and ends with no parent. Without it,
		// as on "Whole", the child is destroyed too.
		Assert.True(keptChild != null);
		Assert.Null(keptChild.transform.parent);
	}

	[Fact]
	public void HighScorePostsTheSampleScoreOnEachBowlRelease()
	{
		OnlineService.Service service = new OnlineService.Service();
		string url = Play.Service(service);
		GUIText text = null;
		Play.Level(() =>
		{
			GameObject go = Make("HighScore", Vector3.zero);
			text = go.AddComponent<GUIText>();
			go.AddComponent<HighScore>().addScoreUrl = url + "addscore";
		});
		Play.Do("press Bowl", "wait 0.1");
		Assert.StartsWith(url + "addscore?UserName=SamplePlayer&GameType=Points&GameName=", text.text);
		// Each Bowl release posts 1861 for SamplePlayer. After the second release the service's
		// board total is 3722, which is 2 × 1861.
		Assert.EndsWith("&score=1861\nIt worked!!!! ", text.text);
		Play.Do("press Bowl", "wait 0.1");
		// The query is XORed character by character with 5 before escaping, and the board is read
		// from the service directly in that form.
		Assert.Contains("SamplePlayer,3722|", service.Answer("/gLeaderBoard?" + System.Uri.EscapeDataString(new string("GameType=Points&GameName=G&UserName=*".Select(c => (char)(c ^ 5)).ToArray()))));
		service.Stop();
		Play.Do("press Bowl", "wait 0.1");
		// With the service stopped, the next post reports an error in the GUIText.
		Assert.Contains("There was an error posting the score: ", text.text);
	}
}
