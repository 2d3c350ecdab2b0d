/*
 * Serializable data for monster behaviour states, edited as a MonsterStateDef asset. Each state
 * tree names enter and exit actions, an enter condition plus extra conditions, attribute bonuses,
 * and a list of decisions that pair an action with the conditions it needs. A condition holds a
 * value type, a comparison and a required value; the code here only holds the data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN.DQ2
{
    [Serializable]
    public class MonsterCondition
    {
        public MonsterStateConditionType type;
        public MonsterStateConditionComparison comparer;
        public int requiredValue;
    }

    [Serializable]
    public class MonsterDecision
    {
        public MonsterStateAction action;
        public List<MonsterCondition> conditions;
    }

    [Serializable]
    public class MonsterDecisions
    {
        public List<MonsterDecision> monsterDecisions;
    }

    [Serializable]
    public class MonsterStateTree
    {
        public string name;
        public bool oneShotState;
        public MonsterStateAction enterStateAction;
        public MonsterStateAction exitStateAction;
        public MonsterCondition enterCondition;
        public List<MonsterCondition> additionalEnterConditions = new List<MonsterCondition>();

        public RawAttributeBonus[] rawAttribBonuses;
        public FinalAttributeBonus[] finalAttribBonuses;

        public MonsterDecisions monsterDecisions;
    }

    [CreateAssetMenu(fileName = "MonsterStateDef", menuName = "DQ2/Defs/MonsterStateDef")]
    public class MonsterStateDef : ScriptableObject
    {
        public List<MonsterStateTree> monsterStates;
    }
}
