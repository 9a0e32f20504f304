/*
 * Generates a repeatable pseudo-random sequence from four 32-bit state words using the xorshift128
 * step, so one seed yields the same values on every platform.
 */
namespace ZenmeVo
{
    public class Xorshift
    {
        //C#の純粋な乱数では各プラットフォームで値が変わってしまうので　
        //xorshift32を実装して安定化を図る
        //int型の最大値　2147483647
        //uint型の最大値 4294967295

        private uint x;
        private uint y;
        private uint z;
        private uint w;

        //コンストラクタ時　現在の時間からシード値を作成する
        public Xorshift() : this((ulong)TimeUtil.TickCount(GetTimeOption.Local)) { }
        //乱数シードを設定する
        public Xorshift(ulong seed)
        {
            SetSeed(seed);
        }

        public Xorshift(uint x, uint y, uint z, uint w)
        {
            SetSeed(x, y, z, w);
        }

        public void SetSeed(ulong seed)
        {
            x = 521288629;
            // A 64-bit seed is split: high half into y, low half into z, with x a fixed constant
            // and w = x ^ z; seed 1 gives y = 0, z = 1.
            y = (uint)(seed >> 32) & 0xFFFFFFFF;
            z = (uint)(seed & 0x00000000FFFFFFFF);
            w = x ^ z;
        }
        //乱数シードを設定する
        public void SetSeed(uint x, uint y, uint z, uint w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
        public uint NextUInt32()
        {
            uint t;
            t = x ^ (x << 11);
            // Each call shifts the state down one word and computes a new w from the old x and w,
            // which is also the returned value.
            x = y; y = z; z = w;
            w = (w ^ (w >> 19)) ^ (t ^ (t >> 8));
            return w;
        }
        public int NextInt32()
        {
            return (int)NextUInt32();
        }

        public int NextInt(int min = 0, int max = int.MaxValue)
        {
            //x = 0から4294967295
            //x % 6 0 - 5
            //+1
            //とすることで1 - 6のダイスが作れる
            return (int)(NextUInt32() % (max - min + 1)) + min;
        }
        
        public float NextFloat(float min = 0.0f, float max = 1.0f)
        {
            // Takes the value modulo 65535, so 0 to 65534, divided by 65535: results run from min
            // up to just below max, about 0.99998 of the span at most.
            return ((float)(NextUInt32() % 65535u)) / 65535f * (max - min) + min;
        }

        //単純に設定したい場合
        public uint X { get { return x; } set { x = value; } }
        public uint Y { get { return y; } set { y = value; } }
        public uint Z { get { return z; } set { z = value; } }
        public uint W { get { return w; } set { w = value; } }
    }
}
