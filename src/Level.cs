/*
 * Serializable so Unity can store its score and goldGift values in inspector fields and lists.
 */
using System;

[Serializable]
public class Level
{
    public int score;
    public int goldGift;
}
