using UnityEngine;
using UnityEngine.AI;


public class MoveLiner_Scripts : MonoBehaviour
{
    public NavMeshAgent Agent;  //Запрос на агента
    LineRenderer LinerThis;    //Компонент линии этого агента
    GameObject FlagMoveNow;

    void Awake()    //Получение компонента линии
    {
        LinerThis = gameObject.GetComponent<LineRenderer>();
    }

    /// <summary>
    /// Replaces the tracked agent and destroys the previous flag first, so only one flag exists at
    /// a time.
    /// </summary>
    public void reload_sq_informer(GameObject FlagNew, NavMeshAgent newagent)   //Метод переключения
    {
        Agent = newagent;

        if (FlagMoveNow)
        {
            Destroy(FlagMoveNow);
        }

        FlagMoveNow = FlagNew;
        // Turning the object on runs OnEnable, which clears the old line before the new path is
        // drawn.
        gameObject.SetActive(true);
    }

    private void OnEnable() //При включении
    {
        LinerThis.positionCount = 0;    //Установка кол-ва точек линии к 0
    }

    void OnDisable() //При отключении
    {
        Agent = null;   //Сбрасываем агента и уничтожаем флаг
        if (FlagMoveNow)
        {
            Destroy(FlagMoveNow);
        }
    }

    void Update()
    {
        if (Agent)
        {
            // The point count has to be set before SetPosition, or the loop writes past the end.
            LinerThis.positionCount = Agent.path.corners.Length; //Длинна линии - по кол-ву точек маршрута


            for (int i = 0; i < Agent.path.corners.Length; i++) //Перебор точек маршрута
            {
                LinerThis.SetPosition(i, Agent.path.corners[i]);    //Расстановка на всех точках линии точек маршрута
            }
        }
        else
        {
            // Losing the agent switches this object off, and OnDisable then destroys the flag.
            gameObject.SetActive(false);   //Если нет агента - выходим
        }
    }
}
