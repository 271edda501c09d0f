/// <summary>
/// Image target that plays its asset's video on a plane: the video target's behaviour on its own prefab.
/// </summary>
public class PlaneVideoControllerEasyAR : FullScreenControllerEasyAR
{
}
