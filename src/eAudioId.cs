/*
 * Sound identifiers with implicit int values that count up from audio_btn at 0, so each member's
 * value is its position: win is 6, bgm is 47 and alarm is 48. Inserting a member shifts every
 * later value, which matters if these values are saved or used as indices.
 */
using UnityEngine;

public enum eAudioId : int
{
    audio_btn = 0,
    unlock,
    jiasu,
    jiansu,
    coin,
    fail,
    win,
    levelup,
    audio_Slide,
    audio_pause_in,
    audio_pause_out,
    hint,
    slot_machine_Ding,
    slotmachine_uniform_01,
    firework,
    click_err,
    score_collect_0,
    score_collect_1,
    score_collect_2,
    score_collect_3,
    score_collect_4,
    audio_logic_link1,
    audio_logic_link2,
    audio_logic_link3,
    audio_logic_link4,
    audio_logic_link5,
    audio_logic_link6,
    audio_logic_link7,
    audio_logic_link8,
    audio_logic_cancel,
    audio_Cancel_connection,
    connect1,
    connect2,
    connect3,
    connect4,
    connect5,
    connect6,
    connect7,
    audio_fill_link,
    audio_fill_complete,
    coin_drop,
    coin_collect,
    star,
    mission_complete,
    dailyreward_getcoin,
	honor_up,
	unlock_section,
	bgm,
	alarm
}
