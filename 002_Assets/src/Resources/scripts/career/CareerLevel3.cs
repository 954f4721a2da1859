/*
 * Sets up career level 3 through defineVariables: three intro steps, a single win step with a
 * picture and two extra localized strings, and one lose step. It also sets the starting match
 * state and the success rule in the static CareerConfig. Here the rule depends on one player
 * rather than the result alone.
 */
using System;
using UnityEngine;

[Serializable]
public class CareerLevel3 : CareerDefault
{
	public CareerLevel3() : base()
	{
	}

	public override void defineVariables()
	{
		//Avant del jugador, parlem amb les missions del nivell:
		carrer_intro_steps = new CareerDefault.CareerStep[]{new CareerDefault.CareerStep(0, LocaleManager.getLiteral("career_3_intro_step_1"), "vinyeta_01", string.Empty, string.Empty), new CareerDefault.CareerStep(0, LocaleManager.getLiteral("career_3_intro_step_2"), "vinyeta_04", string.Empty, string.Empty), new CareerDefault.CareerStep(2, LocaleManager.getLiteral("career_3_intro_step_3"), string.Empty, string.Empty, string.Empty)};
		//Summary de les N victories for this level:
		carrer_win_steps = new CareerDefault.CareerStep[]{new CareerDefault.CareerStep(1, LocaleManager.getLiteral("career_3_win_1"), "diari_foto_02", LocaleManager.getLiteral("career_3_win_1_1"), LocaleManager.getLiteral("career_3_win_1_2"))};
		//Summary de les N derrotes for this level:
		carrer_lose_steps = new CareerDefault.CareerStep[]{new CareerDefault.CareerStep(0, LocaleManager.getLiteral("career_3_lose_1"), "vinyeta_03", string.Empty, string.Empty)};
		initial_state_part = 2;
		initial_state_minute = 45;
		initial_state_event = 1;
		initial_state_team_did_event = 0;
		initial_state_x_pos = 500;
		initial_state_z_pos = 80;
		initial_state_goals_1 = 1;
		initial_state_goals_2 = 1;
		initial_id_rival_team = 18;
		initial_rival_ia = 1;
		// PlayerScore is set together with a nonzero career_id_player; both are static, so they
		// stay in force until another level overwrites them.
		CareerConfig.career_success_condition = CareerSuccessConditions.PlayerScore;
		CareerConfig.career_id_player = 16065;
		CareerConfig.career_penalty_shootout = false;
	}
}
