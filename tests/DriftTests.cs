/*
 * Drives a car that has CarControl and DriftDetector by setting its sideways velocity and running
 * frames, then checks the drift, multiplier, total and edge-coin texts. Trigger messages are sent
 * by SendMessage with a wall collider to two children: Edge-Trigger stands for scraping along a
 * wall, and MainBody-Trigger for hitting it with the body. xUnit builds a new instance for each
 * test, so every test starts with a fresh car whose sideways friction is 2.5.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DriftTests : SceneTest
{
    readonly Rigidbody car;
    readonly CarControl.WheelFriction friction;
    readonly GameObject bodyTrigger, edgeTrigger;
    /// <summary>
    /// Field initializers run before the constructor body, so the wall and all five Text objects
    /// exist before DriftDetector is added to the car.
    /// </summary>
    readonly Collider wall = Make.Add<Collider>("Wall");
    readonly Text drift = Tagged("DriftText"), multiplier = Tagged("DriftTextMultiplier");
    readonly Text total = Tagged("TotalPoint"), edge = Tagged("DriftEdgeText"), edgeCoins = Make.Add<Text>("EdgeCoinText");

    public DriftTests()
    {
        car = Make.Add<Rigidbody>("Car");
        friction = car.gameObject.AddComponent<CarControl>().SidewaysWheelFriction;
        // The resting sideways grip; after a body hit, friction must come back to exactly this
        // value.
        friction.drift = 2.5f;
        car.gameObject.AddComponent<DriftDetector>();
        GameObject mesh = Make.Go("ColliderMesh", car.gameObject);
        bodyTrigger = Make.Add<DetectCollisionOnBody>("MainBody-Trigger", mesh).gameObject;
        // Only the body trigger carries the BodyTrigger tag; the edge trigger stays untagged.
        bodyTrigger.tag = "BodyTrigger";
        edgeTrigger = Make.Add<DetectCollisionOnBody>("Edge-Trigger", mesh).gameObject;
    }

    /// <summary>
    /// Names the object after its tag and also sets the tag. EdgeCoinText is the only Text created
    /// without a tag.
    /// </summary>
    static Text Tagged(string tag)
    {
        Text text = Make.Add<Text>(tag);
        text.tag = tag;
        return text;
    }

    void Slide(float sideways, int frames)
    {
        car.velocity = new Vector3(sideways, 0, 0);
        Frames(frames);
    }

    [Fact]
    public void ADriftIsScoredWithItsMultiplierAndEdgeCoins()
    {
        edgeTrigger.SendMessage("OnTriggerEnter", wall);
        // 25 frames against the wall show 250 edge coins.
        Slide(3, 25);
        Assert.Equal("EDGE COINS\n250", edge.text);
        edgeTrigger.SendMessage("OnTriggerExit", wall);
        // After 130 sliding frames the drift shows +2,600 with x2. The +1,000 after 50 frames in
        // the last test gives the same 20 points a frame at this speed.
        Slide(3, 105);
        Assert.Equal("250", edgeCoins.text);
        Assert.Equal("+2,600", drift.text);
        Assert.Equal("x2", multiplier.text);

        // Stopping banks the drift: 2,600 times the x2 multiplier is 5,200, shown in green and
        // added to the total.
        Slide(0, 15);
        Assert.Equal("DRIFT +5,200", drift.text);
        Color32 green = drift.color;
        Assert.True(green.g == 255 && green.r < 128);
        Assert.Equal("Drift: 5,200", total.text);
    }

    [Fact]
    public void BodyContactLoosensGripUntilItEnds()
    {
        DetectCollisionOnBody trigger = bodyTrigger.GetComponent<DetectCollisionOnBody>();
        Collider gate = Make.Add<Collider>("Gate");
        gate.tag = "CheckPoint";
        Frames(1);
        edgeTrigger.SendMessage("OnTriggerEnter", wall);
        edgeTrigger.SendMessage("OnTriggerExit", wall);
        Frames(1);
        Assert.Equal(2.5f, friction.drift);
        // A collider tagged CheckPoint does not count as body contact.
        bodyTrigger.SendMessage("OnTriggerEnter", gate);
        Assert.False(trigger.getIsColliding());

        // While the body touches the wall, sideways grip drops to 1000.
        bodyTrigger.SendMessage("OnTriggerEnter", wall);
        bodyTrigger.SendMessage("OnTriggerStay", wall);
        Frames(5);
        Assert.True(trigger.getIsColliding());
        Assert.Equal(1000f, friction.drift);

        bodyTrigger.SendMessage("OnTriggerExit", wall);
        Assert.False(trigger.getIsColliding());
        // Grip comes back gradually: it is still above 2.5 after 37 frames and exactly 2.5 on the
        // 38th.
        Frames(37);
        Assert.True(friction.drift > 2.5f);
        Frames(1);
        Assert.Equal(2.5f, friction.drift);
    }

    [Fact]
    public void BodyContactEndsTheDriftInRedUnscoredAndResetsTheMultiplier()
    {
        edgeTrigger.SendMessage("OnTriggerEnter", wall);
        Slide(3, 130);
        bodyTrigger.SendMessage("OnTriggerEnter", wall);
        Slide(3, 5);
        // The drift still shows the multiplied +5,200, but in red, and none of it reaches the
        // total.
        Assert.Equal("DRIFT +5,200", drift.text);
        Assert.Equal(new Color32(255, 0, 0, 255), (Color32)drift.color);
        Assert.Equal("", multiplier.text);
        Slide(0, 15);
        Assert.Equal("Drift: 0", total.text);

        bodyTrigger.SendMessage("OnTriggerExit", wall);
        edgeTrigger.SendMessage("OnTriggerExit", wall);
        // A new drift after both exits starts with no multiplier and no edge bonus.
        Slide(3, 50);
        Slide(0, 15);
        Assert.Equal("DRIFT +1,000", drift.text);
        Assert.Equal(0, car.GetComponent<DriftDetector>().getTotalEdgeDrift());
    }
}
