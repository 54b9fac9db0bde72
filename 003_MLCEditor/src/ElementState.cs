/*
 * Holds one command: its code, a result byte, a token count and three token slots, which the
 * constructor fills with placeholder values.
 */
using System;
using System.Text;

namespace MLCEditor
{
    public class ElementState
    {
        public TokenState[] token;         //Token 内容
        public ushort CmdCode;                 // 命令代码
        public byte RelaySign;					// 运算后的结果

        public int TokenNum;					//一个命令中的 Token 数量 	//0:其它编程要素   1：定时器  5：计数器5   6：计数器6
        public ElementState()
        {
            CmdCode = 0;
            token = new TokenState[3];
            for (int i = 0; i < 3; i++)
            {
                token[i].DevType = 0;
                token[i].D_Hex = 0;
                // GetBytes on the int -1 gives four bytes, each 0xFF, so an unset device number
                // reads as all ones.
                token[i].DevNum = BitConverter.GetBytes(-1);
                token[i].KnNum = 0xff;
                token[i].VZNum = 0xff;
            }
        }
    }

}
