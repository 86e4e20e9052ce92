/*
 * Groups one popularity record with two song score records, each created up front.
 */
using UnityEngine;
using csproto;



public class WorldRank
{
    public Populartiy pop = new Populartiy();
    public SongScore singScore = new SongScore();
    public SongScore noteScore = new SongScore();
}
