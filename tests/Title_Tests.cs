/*
 * Checks the first three labels drawn, and that the fourth, the wall clock, reads "hh : mm : ss"
 * with no exception logged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Title_Tests : Scene_Test
{
	[Fact]
	public void Start_draws_the_title_and_the_wall_clock()
	{
		Run( "wait 3" );
		Assert.Equal( new[] { "Baby Sleep 3D", " The APP for Change 3 Studio ", "https://babysleep.example" }, Player.labels.Take( 3 ) );
		Assert.Matches( @"^\d\d : \d\d : \d\d$", Player.labels[3] );
		Assert.DoesNotContain( log, l => l.Contains( "exception" ) );
	}
}
