using UnityEngine;

using UnityEngine.AI;   //Библиотека пути

public class PathFinder : MonoBehaviour
{
    public Transform target;            //Цель для наблюдения

    public NavMeshAgent Nag;           //Получить компонент на передвижение
    
    void Update()                       //Тик
    {
        if (target)                     //Если цель не была потеряна 
        {
            // The destination is requested again every frame so the agent keeps following a moving
            // target.
            Nag.SetDestination(target.position);    //То выбираем цель как назначение
        }
    }
}
