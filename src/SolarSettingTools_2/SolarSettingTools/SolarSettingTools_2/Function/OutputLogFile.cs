using System;

namespace SolarSettingTools_2.Function
{
    public class OutputLogFile
    {
        public void tmpData()
        {
        }
    }
}
