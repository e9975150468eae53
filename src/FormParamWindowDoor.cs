/*
 * A door and window layout form with no table. A choice row switches TEleSetWindowDoor between
 * door and window, and the other rows write the shared CSetWindowDoorParam directly. After each
 * value change, OnValueChanged refreshes the error field from the base numeric check and then a
 * positive-size check.
 */
namespace PrivoNia
{
    public class FormParamWindowDoor : FormParamBase
    {
        /// <summary>
        /// Null while every entry is right, else what is wrong; the command reads it at each pick.
        /// </summary>
        public string m_sCheckDataErrorMessage;

        public FormParamWindowDoor()
            : base(null, "布置门窗")
        {
            CSetWindowDoorParam p = TEleSetWindowDoor.m_cSetWindowDoorParam;
            // Index 0 is 门 and index 1 is 窗, so the initial index comes from m_bIsDoor and the
            // setter maps index 0 back to true.
            AddChoice("布置", new string[] { "门", "窗" }, TEleSetWindowDoor.m_bIsDoor ? 0 : 1, n => TEleSetWindowDoor.m_bIsDoor = (n == 0));
            AddCheck("门居中", p.bDoorMiddle, b => p.bDoorMiddle = b);
            AddFloat("门宽(m)", p.fDoorB, f => p.fDoorB = f);
            AddFloat("门高(m)", p.fDoorH, f => p.fDoorH = f);
            AddFloat("门距左柱(m)", p.fDoorB1, f => p.fDoorB1 = f);
            AddFloat("门底标高(m)", p.fDoorBottomH, f => p.fDoorBottomH = f);
            AddText("门柱截面库", p.sDoorSectLibName, s => p.sDoorSectLibName = s);
            AddText("门柱截面", p.sDoorSectName, s => p.sDoorSectName = s);
            AddCheck("窗居中", p.bWindowMiddle, b => p.bWindowMiddle = b);
            AddCheck("条形窗", p.bBarTypeWindow, b => p.bBarTypeWindow = b);
            AddFloat("窗宽(m)", p.fWindowB, f => p.fWindowB = f);
            AddFloat("窗高(m)", p.fWindowH, f => p.fWindowH = f);
            AddFloat("窗距左柱(m)", p.fWindowB1, f => p.fWindowB1 = f);
            AddFloat("窗底标高(m)", p.fWindowBottomH, f => p.fWindowBottomH = f);
            AddText("窗柱截面库", p.sWindowSectLibName, s => p.sWindowSectLibName = s);
            AddText("窗柱截面", p.sWindowSectName, s => p.sWindowSectName = s);
            AddText("墙檩截面库", p.sWallPurlinSectLibName, s => p.sWallPurlinSectLibName = s);
            AddText("墙檩截面", p.sWallPurlinSectName, s => p.sWallPurlinSectName = s);
        }

        protected override void OnValueChanged()
        {
            m_sCheckDataErrorMessage = CheckNumbers();
            CSetWindowDoorParam p = TEleSetWindowDoor.m_cSetWindowDoorParam;
            // The size check runs only when the base check passed, so it never hides an earlier
            // message. It covers door and window sizes whichever is chosen, e.g. a window width of
            // 0 blocks door placing too.
            if (m_sCheckDataErrorMessage == null && (p.fDoorB <= 0 || p.fDoorH <= 0 || p.fWindowB <= 0 || p.fWindowH <= 0))
            {
                m_sCheckDataErrorMessage = "门窗的宽和高应大于0!";
            }
        }
    }
}
