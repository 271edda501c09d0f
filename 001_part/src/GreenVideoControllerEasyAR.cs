/// <summary>
/// Image target that plays its asset's video on a green-screen plane: the video target's behaviour on its own prefab.
/// </summary>
public class GreenVideoControllerEasyAR : FullScreenControllerEasyAR
{
}
