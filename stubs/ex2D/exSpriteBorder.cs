// Stand-in for ex2D's exSpriteBorder: a nine-sliced sprite whose width and height the game sets and reads.
public class exSpriteBorder : exSpriteBase
{
}
