/*
 * Shows a number as images. Show builds a horizontal layout group that controls child size and
 * centres its children, then applies this builder's transform settings to it. It then adds a
 * NumberImageController set up with the image name, zero padding, the initial value and the digit
 * count.
 */
using UnityEngine;

namespace ZenmeVo
{
    public class NumberImageBuilder : UIBuilder
    {
        private int numberOfDigits;
        private int initialNumber;
        private string numberImage;
        private bool enableZeroPadding;

        public NumberImageBuilder(int numberOfDigits, int initialNumber) : base()
        {
            Init();
            this.numberOfDigits = numberOfDigits;
            this.initialNumber = initialNumber;
        }
        public NumberImageBuilder(int initialNumber = 0) : base()
        {
            Init();
            // Without a digit count, -1 is what gets passed to NumberImageController.Init.
            this.numberOfDigits = -1;
            this.initialNumber = initialNumber;
        }

        public void SetNumberImage(string numberImage)
        {
            this.numberImage = numberImage;
        }

        public void EnableZeroPadding(bool enable = true)
        {
            this.enableZeroPadding = enable;
        }

        // UIBuilder setters that chains call, returning this builder so the chain can go on.
        public new NumberImageBuilder SetPivot(float x, float y) { base.SetPivot(x, y); return this; }
        public new NumberImageBuilder SetPosition(float x, float y) { base.SetPosition(x, y); return this; }
        public new NumberImageBuilder SetSize(float w, float h) { base.SetSize(w, h); return this; }

        public override GameObject Show()
        {

            LayoutGroupBuilder builder = new LayoutGroupBuilder(LayoutGroupType.Horizontal);
            builder.SetControlChildSize(true, true);
            builder.SetChildAlignment(TextAnchor.MiddleCenter);
            // The object comes from the layout group builder rather than base.Show, so
            // InitTransform is called on it directly and this builder's own prefab is not used.
            go = builder.Show();
            InitTransform(go);
             
            var c = go.AddComponent<NumberImageController>();
            // A null numberImage leaves the controller's NumberImage untouched.
            if( numberImage != null )
            {
                c.NumberImage = numberImage;
            }
            c.EnableZeroPadding = enableZeroPadding;
            c.Init(this.initialNumber, this.numberOfDigits);

            return go;
        }
    }
}
