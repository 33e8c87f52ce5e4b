// A shield in the scene: a hand-held whose alternative view is its front, shown when the shield faces the camera.
public class ShieldInScene : HandHeldInScene
{
}
