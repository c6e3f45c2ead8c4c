/*
 * Bus message names for grade fetching, grade selection and grade changes; SignalsGradeSelection
 * holds the same four strings.
 */
namespace Fenremex.App.ProfileChild {
  public class SignalsChildProfile {
    public const string cmd_Grade_Fetch = "model://grade-selection/fetch";
    public const string cmd_Grade_Select = "cmd://grade-selection/select";
    public const string cmd_User_Grade_Changed = "cmd://current/user/grade/changed";
    public const string cmd_Grade_Changed_On_Refresh = "cmd://refresh/grade/changed";
  }
}
