using System;
using System.Collections.Generic;
using IGFXDEVLib;
using ServiceLibrary;

namespace ServiceLibrary
{
    class MonitorCapability:DeviceCapability
    {
        protected const int MAX_STRING_PROCESSING_SIZE = 128;

        public List<int> m_cmdsList = new List<int>();

        public List<int> m_vcpList = new List<int>();

        public List<int> m_NCParamList = new List<int>();

        public void Clear()
        {
            m_cmdsList.Clear();
            m_vcpList.Clear();
            m_NCParamList.Clear();
        }

        public void SetCapString(String str)
        {
            if (null != str)
            {
                Clear();
                m_strCapability = str;
            }
            return;
        }
        public int GET_HEX_NUM(int x) 
        {
	        int result = 0;
            if ((x >= '0') && (x <= '9'))
            {
                result = x - '0';
            }
            else if ((x >= 'A') && (x <= 'F'))
            {
                result = (x - 'A') + 10;
            }
            else if ((x >= 'a') && (x <= 'f'))
            {
                result = (x - 'a') + 10;
            }

	        return result;
        }

        private bool ParseCapString(UInt32 u32ControlCode)
        {
            if (null == m_strCapability)
            {
                // Capability string not available, nothing to parse
                return false;
            }
            try
            {
                // THIS chunk finds CMDS
                int cmdsLoc = m_strCapability.IndexOf("cmds(") + 5;
                string temp = m_strCapability.Substring(cmdsLoc);
                CharEnumerator cmdsENUM = temp.GetEnumerator(); // Allows moving forward through a captability string
                int tempInt = 0; // Temporarily stores value of character converted to a hex number

                while (cmdsENUM.MoveNext() == true)
                {

                    if (cmdsENUM.Current == ' ')
                    {
                        continue;
                    }
                    else if (cmdsENUM.Current == ')')
                    {
                        // done with CMDS
                        break;
                    }
                    else
                    {
                        // Found command add it
                        tempInt = 16 * GET_HEX_NUM(cmdsENUM.Current);
                        cmdsENUM.MoveNext();
                        tempInt += GET_HEX_NUM(cmdsENUM.Current);
                        m_cmdsList.Add(tempInt);
                    }
                }				//while More Chat do it


                // THIS chunk finds VCP
                int vcpLoc = m_strCapability.IndexOf("vcp(") + 4;
                string temp2 = m_strCapability.Substring(vcpLoc);
                CharEnumerator vcpENUM = temp2.GetEnumerator();

                // Chew through rest of CAPS string after VCP is found
                while (vcpENUM.MoveNext() == true)
                {
                    // IF parenthesis then vcp code is capable of multiple parameters
                    if (vcpENUM.Current == '(')
                    {
                        while (vcpENUM.MoveNext() == true)
                        {
                            if (vcpENUM.Current == ' ')
                            {
                                continue;
                            }
                            else if (vcpENUM.Current == ')')
                            {
                                // done with VCP code
                                break;
                            }
                            else
                            {
                                //Is this a control code we are looking for
                                if (u32ControlCode == m_vcpList[m_vcpList.Count - 1])
                                {
                                    // Found NC Parameter add it to NC Parameter List
                                    tempInt = 16 * GET_HEX_NUM(vcpENUM.Current);
                                    vcpENUM.MoveNext();
                                    tempInt += GET_HEX_NUM(vcpENUM.Current);
                                    m_NCParamList.Add(tempInt);
                                }
                            }
                        }

                        // Done with the value list: go on after its ')'
                        continue;
                    }
                    // Probably it's a space so skip it
                    else if (vcpENUM.Current == ' ')
                    {
                        continue;
                    }
                    // CAPS string says it's vcp code complete so break it
                    else if (vcpENUM.Current == ')')
                    {
                        break;
                    }
                    // normal vcp code, get number and store it
                    tempInt = 16 * GET_HEX_NUM(vcpENUM.Current);
                    vcpENUM.MoveNext();
                    tempInt += GET_HEX_NUM(vcpENUM.Current);
                    m_vcpList.Add(tempInt);
                }	//while parse VCP code
            }
            catch (Exception)
            {
                m_cmdsList.Clear();
                m_vcpList.Clear();
                m_NCParamList.Clear();
            }
            return true;
        }

        public bool IsCapSupported()
        {
            bool isSupported = false;
            if (this.IsCapRetrieved())
            {
                if((m_cmdsList.Count ==0)&&(m_vcpList.Count == 0))
                {
                    //Parse Capability String
                    ParseCapString(0);
                }
                if ((m_cmdsList.Count > 0) || (m_vcpList.Count > 0))
                    isSupported = true;
            }
            return isSupported;
        }

        public bool IsVcpSupported(int nVcpOpcode)
        {
            bool bSupported = false;
            // Does the Monitor Cap contain the specified VCP code?
            foreach(int j in m_vcpList)
            {
                if (nVcpOpcode == j)
                {
                    bSupported = true;
                    break;
                }
            }
            return bSupported;
        }

	    public bool IsCmdSupported(int nCmdOpcode)
        {
            bool bSupported = false;
            // Does the Monitor Cap contain the specified command code?
            if (m_cmdsList.Count > 0)
            {
                foreach (int j in m_cmdsList)
                {
                    if (nCmdOpcode == j)
                    {
                        bSupported = true;
                        break;
                    }
                }
            }
            return bSupported;
        }

    }
}
