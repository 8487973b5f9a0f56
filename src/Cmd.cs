/// <summary>
/// Command ids of the client's requests; a reply comes under the id of its request.
/// </summary>
public class Cmd
{
    public enum CMD_Sent
    {
        CMD_LOGIN = 1,
        CMD_QUERY_JACKPOT_WINLIST = 2,
        CMD_ROOM_ENTER = 3,
        CMD_ADD_CHIPS = 4,
        CMD_QUICKSEAT_INFO = 5,
        CMD_QUICKSEAT_SEARCH = 6,
        CMD_GAPLE_GLA = 7,
        CMD_GAPLE_PLAY = 8,
        CMD_GAME6_OP = 9,
        CMD_GAME6_STATUS = 10,
        CMD_GAME7_HISTORY_DETAIL = 11,
        CMD_GAME_MESSAGE = 12,
        CMD_LEAVE_GAME = 13,
        CMD_ROOM_SITDOWN = 29,
        OPEN_INPUT_MONEY = 87,
    }
}
