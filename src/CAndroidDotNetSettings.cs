using System;

namespace AndroidDotNET
{
    /***********************************************
     * The add-in's settings, written as XML by CAndroidDotNetManager.SaveAndroidSettings
    ************************************************/
    public class CAndroidDotNetSettings
    {
        String m_AndroidSDKPath;

        public String AndroidSDKPath
        {
            get { return m_AndroidSDKPath; }
            set { m_AndroidSDKPath = value; }
        }
    }//end of the class
}//end of the namespace
