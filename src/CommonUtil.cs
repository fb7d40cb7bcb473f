/*
 * Static helpers for a WinForms client: integer parsing with a fallback, combo box binding,
 * captioned message boxes, clipboard copy, and network address checks. A machine code is built
 * from the first processor's ID followed by the D: volume serial. ConfirmRegisterCode checks a
 * Base64 registration code as an RSA signature over that machine code, so a code verifies only on
 * a machine that yields the same two values. One URL check sends an HTTP HEAD request, while the
 * other only resolves the host name through DNS.
 */
namespace WordByLocaAccessPerson.ClassLib
{
	using System;
	using System.Windows.Forms;
    using System.Security.Cryptography;
    using System.IO;
    using System.Threading;
    using System.Net;
    using System.Diagnostics;
    using System.Management;

	/// <summary>
	///通用工具类，对象方法是所有业务都需要操作的方法。
	///本类中的操作尽量不要包括系统级的对象，必要时可以放到特定领域的业务组中去。
	/// </summary>
	public class CommonUtil
    {
        #region 与系统直接相关的方法
        /// <summary>
        /// 将String转换为整数
        /// </summary>
        /// <param name="s">需要转化的字符串</param>
        /// <param name="defValue">缺省数值</param>
        /// <returns></returns>
        public static int ParseInt(string s, int defValue)
        {
            // Returns defValue for null or empty input and for any parse failure, overflow
            // included: "12a" and "2147483648" both yield defValue.
            try
            {
                if(s == null || s.Length == 0)
                {
                    return defValue;
                }
                else
                {
                    return int.Parse(s);
                }
            }
            catch(Exception)
            {
                return defValue;
            }
        }

        /// <summary>
        /// 将数据集中的数据填充到下拉框中
        /// </summary>
        /// <param name="sTextField">下拉框中显示的字段名</param>
        /// <param name="sValueField">下拉框中替代显示值的字段名</param>
        /// <param name="dataSource">数据源,此数据源一定要与sTextField和sValueField匹配</param>
        /// <param name="curList">表示待填充的下拉列表框控件对象</param>
        public static void FillComboBox(string sTextField, string sValueField, object dataSource,ComboBox curList)
        {
            // The members are set before DataSource so the list binds with them from the start.
            curList.DisplayMember = sTextField;
            curList.ValueMember = sValueField;
            curList.DataSource = dataSource;
        }

        /// <summary>
        /// 显示定义消息
        /// </summary>
        /// <param name="s"></param>
        public static void ShowDefaultMsg(string s)
        {
            // The three message helpers differ only in caption, and each blocks until the user
            // closes the box.
            MessageBox.Show(s, "提示");
        }

        /// <summary>
        /// 显示错误消息
        /// </summary>
        /// <param name="s"></param>
        public static void ShowErrorMsg(string s)
        {
            MessageBox.Show(s, "出错提示");
        }

        /// <summary>
        /// 显示异常消息
        /// </summary>
        /// <param name="s"></param>
        public static void ShowExceptionMsg(string s)
        {
            MessageBox.Show(s, "异常提示");
        }

        /// <summary>
        /// 得到机器的cpu码
        /// </summary>
        /// <returns></returns>
        public static string GetCpu()
        {
            // Returns the ProcessorId of the first processor listed, or null if WMI lists none.
            string cpuInfo = null;//cpu序列号
            ManagementClass mc = new ManagementClass("win32_Processor");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                cpuInfo = mo.Properties["Processorid"].Value.ToString();
                break;
            }
            return cpuInfo;
        }

        /// <summary>
        /// 得到机器的磁盘序列码
        /// </summary>
        /// <returns></returns>
        public static string GetDiskVolumeSerialNumber()
        {
            //得到硬碟序列号
            ManagementClass mc;
            mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            // Reads the volume serial of drive D: only, and Get throws if that drive does not
            // exist.
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"d:\"");
            disk.Get();
            return disk.GetPropertyValue("VolumeSerialNumber").ToString();
        }

        /// <summary>
        /// 得到机器特征码
        /// </summary>
        /// <returns></returns>
        public static string GetMachineCode()
        {
            string machineCode = "";
            // No separator is placed between the parts, and a null CPU value concatenates as an
            // empty string.
            machineCode = GetCpu() + GetDiskVolumeSerialNumber();
            return machineCode;
        }

        /// <summary>
        /// 复制文本到剪贴板
        /// </summary>
        /// <param name="strText">需要复制到剪贴板的内容</param>
        public static void SetTextToClipboard(string strText)
        {
            DataObject dtTextToClipboard = new DataObject();
            dtTextToClipboard.SetData(DataFormats.UnicodeText, true, strText);
            // Passing true here keeps the text on the clipboard after the application exits.
            Clipboard.SetDataObject(dtTextToClipboard, true);
        }

        /// <summary>
        /// 验证序列号
        /// </summary>
        /// <param name="sRegisterCode"></param>
        /// <returns></returns>
        public static bool ConfirmRegisterCode(string sRegisterCode)
        {
            try
            {
                #region 第二个版本解密过程
                // The code must be a Base64 PKCS#1 v1.5 signature made with SHA-1 over the ASCII
                // bytes of the machine code, checked with the public key embedded here. Any
                // exception, such as invalid Base64 or a WMI failure while building the machine
                // code, yields false.
                RSA algorithm = new RSACryptoServiceProvider(); 
                algorithm.FromXmlString("<RSAKeyValue><Modulus>xslwC7tjIiQpF08PiTHWminLu/iDkc3RGiFEXd7tduZWTdTU2Lcd3bffeMnfb8vLTk6DpnWVl2KbNIX8umOA0mIOMTGrVzEy5JCym6nRb4P9Pl9AmwYg+Kyo5shxWiOAi/pv3LpGr/cSMWq/d9fEjjKBjS7bQWqb4MFjkmCWqNM=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");

                RSAPKCS1SignatureDeformatter deFormatter = new RSAPKCS1SignatureDeformatter(algorithm);
                deFormatter.SetHashAlgorithm("SHA1");
                byte[] _data = System.Text.Encoding.ASCII.GetBytes(CommonUtil.GetMachineCode());
                SHA1 sha = new SHA1CryptoServiceProvider();
                byte[] _hash=sha.ComputeHash(_data);
                return deFormatter.VerifySignature(_hash, Convert.FromBase64String(sRegisterCode));
                #endregion
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 验证URL地址的可用性
        /// </summary>
        /// <param name="Url"></param>
        /// <returns></returns>
        public static bool CheckUrlIsExist(string Url)
        {
            try
            {
                // Only WebException is caught, so a malformed URL or a non-HTTP scheme throws from
                // Create or from the cast and reaches the caller.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
                request.Method = "HEAD";
                request.Timeout = 10*1000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    // HttpWebRequest throws WebException for error statuses such as 404, so those
                    // end in the catch, and a success status other than 200 returns false.
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (WebException we)
            {
                Trace.Write(we.Message);
                return false;
            }
        }

        /// <summary>
        /// 验证URL地址的可用性(对于上一个方法的优化)
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool UrlExistsUsingSockets(string url)
        {
            //格式化URL为域名的形式
            if (url.StartsWith("http://"))
            {
                url = url.Remove(0, "http://".Length);
            }
            else if (url.StartsWith("https://"))
            {
                url = url.Remove(0, "https://".Length);
            }
            //去掉端口和路径,只留主机名
            int iHostEnd = url.IndexOfAny(new char[] { ':', '/', '?' });
            if (iHostEnd >= 0)
            {
                url = url.Substring(0, iHostEnd);
            }

            try
            {
                //dns解析
                System.Net.Dns.GetHostEntry(url);
                // True only means the name resolved, since no web server is contacted, and a null
                // url throws at StartsWith.
                return true;
            }
            catch (System.Net.Sockets.SocketException se)
            {
                Trace.Write(se.Message);
                return false;
            }
        }


        #endregion 与系统直接相关的方法
    }

}
