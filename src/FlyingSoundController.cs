/*
 * The looping sound of the player flying through the air, faded in and out, held and resumed as the
 * skating sound is.
 */
public class FlyingSoundController : SkatingSoundController
{
}
