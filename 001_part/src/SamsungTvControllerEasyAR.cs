/// <summary>
/// Image target that plays its asset's video on a TV model: the video target's behaviour on its own prefab.
/// </summary>
public class SamsungTvControllerEasyAR : FullScreenControllerEasyAR
{
}
