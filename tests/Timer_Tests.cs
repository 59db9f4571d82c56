/*
 * Drives the scene with host commands ("wait" seconds, "frames" counts, "tap" a button name or
 * dial tick) and checks the state number, button positions, timer text, clip and log. The tests
 * show state 0 while the buttons slide in, 1 once they can be picked, 2 just after a sound is
 * tapped and 4 on the timer screen.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class Timer_Tests : Scene_Test
{
	// From the start to the timer screen with button03's sound chosen.
	static void To_Timer_Screen()
	{
		// Waits out the intro, picks button03, then gives the move to state 4 enough time.
		Run( "wait 3", "tap button03", "wait 1.5" );
		Assert.Equal( 4, State );
	}

	[Fact]
	public void Intro_slides_the_buttons_in_pairs_then_selection()
	{
		Run( "frames 1" );
		// After one frame button05 is still at its off-screen start. After 50 frames the first
		// pair has arrived but button05 has not moved, so the buttons come in pairs.
		Near( -9, -27, -10, Position( "button05" ) );
		Run( "frames 49" );
		Near( -9, 13, 0, Position( "button01" ) );
		Near( 9, 13, 0, Position( "button02" ) );
		Near( -9, -27, -10, Position( "button05" ) );
		Assert.Equal( 0, State );
		Run( "frames 52" );
		Assert.Equal( 1, State );
		// button06 gets a looser tolerance because it may still be settling once state 1 begins.
		Near( 9, -2, 0, Position( "button06" ), 1.5f );
	}

	[Fact]
	public void Choosing_a_sound_moves_to_the_timer_screen()
	{
		Run( "wait 3", "tap button03" );
		Assert.Equal( "click", Source.clip.name );
		Assert.Equal( 2, State );
		// The state stays 2 for 30 frames and has reached 4 by frame 61.
		Run( "frames 30" );
		Assert.Equal( 2, State );
		Run( "frames 31" );
		Assert.Equal( 4, State );
		Near( 0, 6, 0, Position( "button03" ) );
		Near( 9, -19.5f, -10, Position( "button04" ) );
		Near( 0, -13, 1, Position( "button_play_center" ) );
		Near( 0, -13, 1, Position( "button_time_frame" ) );
		Assert.True( Shown( "ui_button_back" ) );
		Assert.False( Shown( "ui_gun_pick" ) );
	}

	[Fact]
	public void Dial_tick_sets_the_timer()
	{
		To_Timer_Screen();
		Assert.Equal( "00 : 20 : 00", Timer );
		// One tick is two minutes, so tick 45 gives 90 minutes (01:30:00). Ticks 0 to 45 become
		// type 1 and the rest type 0.
		Run( "tap 45" );
		Assert.Equal( "01 : 30 : 00", Timer );
		for ( int i = 0; i < 60; i ++ ) {
			Assert.Equal( i <= 45 ? 1 : 0, game_ui.instance.timebox[i].type );
		}
	}

	[Fact]
	public void Dial_steps_are_clamped_and_set_only_on_the_timer_screen()
	{
		Run( "wait 3", "tap 45", "tap button03", "wait 1.5" );
		// The tap on 45 came before the timer screen, so the default 00:20:00 is unchanged.
		Assert.Equal( "00 : 20 : 00", Timer );
		GAME_TIMEBOX tick = game_ui.instance.timebox[50];
		// Renaming tick 50's clones lets a tap send out-of-range values: 75 is held to 59 ticks
		// (118 minutes) and -3 is held to 0.
		tick.clone1.name = tick.clone2.name = "75";
		Run( "tap 75" );
		Assert.Equal( "01 : 58 : 00", Timer );
		tick.clone1.name = tick.clone2.name = "-3";
		Run( "tap -3" );
		Assert.Equal( "00 : 00 : 00", Timer );
	}

	[Fact]
	public void Play_counts_down_and_loops_the_sound_until_stop()
	{
		To_Timer_Screen();
		Run( "tap button_play" );
		// Skips the first sound line (the pick of button03) and keeps the text after "] ", so the
		// expected order is the chosen sound, then click.
		Assert.Equal( new[] { "sound sound03", "sound click" }, log.Where( l => l.Contains( "sound" ) ).Skip( 1 ).Select( l => l.Substring( l.IndexOf( ']' ) + 2 ) ) );
		Near( 0, -13, 0, Position( "button_stop" ) );
		Near( 0, -43, 0, Position( "button_play" ) );
		Run( "wait 0.5" );
		Assert.Equal( "sound03", Source.clip.name );
		Assert.True( Source.isPlaying );
		Run( "wait 6" );
		Assert.Equal( "00 : 19 : 54", Timer );
		// Six seconds later, three sound03 lines show the sound starting again while the timer
		// runs.
		Assert.Equal( 3, log.Count( l => l.EndsWith( "sound sound03" ) ) );
		Run( "tap button_stop" );
		Assert.Equal( "click", Source.clip.name );
		Run( "wait 1" );
		Assert.False( Source.isPlaying );
		Assert.Equal( "00 : 19 : 54", Timer );
		Near( 0, -13, 0, Position( "button_play" ) );
	}

	[Fact]
	public void Countdown_borrows_from_minutes_and_hours_and_stops_at_zero()
	{
		To_Timer_Screen();
		// Tick 30 is one hour, and two seconds later the minutes have borrowed. Tick 31 (62
		// minutes), tapped while counting, leaves 01:00:5x after 62 seconds.
		Run( "tap 30", "tap button_play", "wait 2" );
		Assert.StartsWith( "00 : 59 : 5", Timer );
		Run( "tap 31", "wait 62" );
		Assert.StartsWith( "01 : 00 : 5", Timer );
		Run( "tap 1" );
		// Tick 1 is two minutes. Frames run until one second is left, with 7000 frames as the cap.
		for ( int i = 0; i < 7000 && Timer != "00 : 00 : 01"; i ++ ) {
			Run( "frames 1" );
		}
		Assert.True( game_ui.instance.ui_button_playing );
		Run( "wait 1.1" );
		Assert.Equal( "00 : 00 : 00", Timer );
		Assert.False( game_ui.instance.ui_button_playing );
		Assert.False( Source.isPlaying );
		Near( 0, -13, 0, Position( "button_play" ) );
		// With zero time, play does not start.
		Run( "tap 0", "tap button_play", "frames 1" );
		Assert.False( game_ui.instance.ui_button_playing );
	}

	[Theory]
	[InlineData( "ui_button_back" )]
	[InlineData( "button03" )]
	public void Back_returns_to_the_intro_with_no_sound_chosen( string button )
	{
		To_Timer_Screen();
		Run( "tap button_play", "wait 1", "tap " + button );
		Assert.Equal( 0, State );
		Assert.Equal( "click", Source.clip.name );
		// The selection field is not public, so it is read by reflection. -1 means no sound is
		// chosen.
		Assert.Equal( -1, typeof( game_ui ).GetField( "ui_button_select", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( game_ui.instance ) );
		Assert.False( Shown( "ui_button_back" ) );
		Assert.True( Shown( "ui_gun_pick" ) );
		Run( "wait 1" );
		Assert.False( Source.isPlaying );
		Near( -9, 13, 0, Position( "button01" ) );
		Near( 9, -27, -10, Position( "button06" ) );
	}

	[Fact]
	public void About_toggles_the_panel_and_the_buttons()
	{
		Run( "wait 3", "tap ui_button_about" );
		Assert.True( Shown( "ui_about" ) );
		Assert.False( Shown( "button01" ) || Shown( "button06" ) || Shown( "ui_button_googleplay" ) );
		Run( "tap ui_button_about" );
		Assert.False( Shown( "ui_about" ) );
		Assert.True( Shown( "button01" ) && Shown( "button06" ) && Shown( "ui_button_googleplay" ) );
	}

	[Fact]
	public void Store_button_opens_the_store_address()
	{
		Run( "wait 3", "tap ui_button_googleplay" );
		Assert.Contains( log, l => l.EndsWith( "open https://play.google.com/store/apps/details?id=YOUR_APP_ID" ) );
	}

	static float[] Bar_Heights( int frames )
	{
		// Reads one bar's y scale after each single frame.
		return Enumerable.Range( 0, frames ).Select( f => { Run( "frames 1" ); return Host.Named( "wavebox(Clone)" ).transform.localScale.y; } ).ToArray();
	}

	[Fact]
	public void Bars_pulse_on_the_timer_screen_and_lights_scroll()
	{
		Run( "wait 1" );
		Vector2 uv = Host.Named( "ui_light01" ).GetComponent<MeshFilter>().mesh.uv[0];
		// Before a sound is picked the bars stay flat while the light's uv still scrolls. On the
		// timer screen the idle bars vary up to 1.8, and playing pushes them past 4.
		Assert.All( Bar_Heights( 10 ), h => Assert.Equal( 0.0f, h ) );
		Assert.NotEqual( uv.x, Host.Named( "ui_light01" ).GetComponent<MeshFilter>().mesh.uv[0].x );
		Run( "wait 2", "tap button03", "wait 1.5" );
		float[] idle = Bar_Heights( 70 );
		Assert.True( idle.Max() > 1.0f && idle.Max() <= 1.8f && idle.Distinct().Count() > 10 );
		Run( "tap button_play" );
		Assert.True( Bar_Heights( 70 ).Max() > 4.0f );
	}

	[Fact]
	public void Show_Start_UI_hides_and_shows_the_sound_buttons()
	{
		Run( "frames 1" );
		game_ui.instance.Show_Start_UI( false );
		Assert.False( Shown( "button01" ) || Shown( "button03" ) || Shown( "button06" ) );
		game_ui.instance.Show_Start_UI( true );
		Assert.True( Shown( "button01" ) && Shown( "button03" ) && Shown( "button06" ) );
	}
}
