/*
 * Carries one operation's outcome as a mutable holder of an integer status code, a message string
 * and a list of strings. Each property reads or writes its field directly with no checks, so any
 * value may be null.
 */
using System.Collections.Generic;

namespace Thermal
{
    class ResultCollect
    {
        /// <summary>
        /// 状态码
        /// </summary>
        int stateCode;
        public int StateCode
        {
            get{return stateCode;}
            set{stateCode=value;}
        }

        /// <summary>
        /// 描述
        /// </summary>
        string messageStr;
        public string MessageStr
        { 
            get{return messageStr;}
            set{messageStr=value;}
        }

        /// <summary>
        /// 数据
        /// </summary>
        List<string> listStr;
        public List<string> ListStr
        { 
            get{return listStr;}
            set{listStr=value;}
        }
    }
}
