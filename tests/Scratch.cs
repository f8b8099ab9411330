using UnityEngine;
using Xunit;
using Xunit.Abstractions;
namespace Tests {
public class Scratch {
  private readonly ITestOutputHelper _o; public Scratch(ITestOutputHelper o){_o=o;}
  [Fact] public void Debug1() {
    var g = new Game().StartMission();
    for (int i=0;i<60;i++){ g.Play("wait 0.25"); var jim=Game.Find<Jim>(); _o.WriteLine($"{Time.time:F2} jim {jim.transform.position} h {jim.Health} d {jim.DistanceTraveled}"); }
    foreach (var l in Host.Log) _o.WriteLine(l);
  }
}}
