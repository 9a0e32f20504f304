/*
 * Serializable settings record for one character, with a shared Default instance that
 * OdsData.GetChar returns for missing ids.
 */
using System;
using UnityEngine;

namespace ZenmeVo
{
    [Serializable]
    public sealed class CharData : IOdsData
    {
        [SerializeField] string name;
        [SerializeField] int hp;
        [SerializeField] float speed;
        [SerializeField] string ability;
        [SerializeField] string condition;
        [SerializeField] int skillId;

        public string Name { get { return name; } set { name = value; } }

        public int Hp { get { return hp; } set { hp = value; } }

        public float Speed { get { return speed; } set { speed = value; } }

        public string Ability { get { return ability; } set { ability = value; } }

        public string Condition { get { return condition; } set { condition = value; } }

        public int SkillId { get { return skillId; } set { skillId = value; } }

        /// <summary>
        /// The constructor writes literal values equal to the Default constants below rather than
        /// using the constants, so changing one requires changing the other.
        /// </summary>
        public CharData()
        {
            Name = string.Empty;
            Hp = 3;
            Speed = 1.0f;
            Ability = string.Empty;
            Condition = string.Empty;
            SkillId = 0;
        }

        public const string DefaultName = "";
        public const int DefaultHp = 3;
        public const float DefaultSpeed = 1.0f;
        public const int DefaultSkillId = 0;

        /// <summary>
        /// OdsData.GetChar hands out this one instance for every missing id, so setting a property
        /// on a returned value also changes the fallback seen by later misses.
        /// </summary>
        public static CharData Default = new CharData();
    }
}
