using System;
using System.Collections.Generic;
using UnityEngine;

public class Facade {
    private GameObject m_GameManager;
    private Dictionary<string, Type> m_commandMap = new Dictionary<string, Type>();
    private Dictionary<string, Component> m_Managers = new Dictionary<string, Component>();

    protected Facade() {
        InitFramework();
    }

    protected virtual void InitFramework() {
    }

    public void RegisterCommand(string commandName, Type commandType) {
        m_commandMap[commandName] = commandType;
    }

    public void RemoveMultiCommand(params string[] commandNames) {
        foreach (string commandName in commandNames) {
            m_commandMap.Remove(commandName);
        }
    }

    /// <summary>
    /// Makes a new command of the type registered under the name and runs it; an unknown name does nothing.
    /// </summary>
    public void SendMessageCommand(string message, object body) {
        Type commandType;
        if (!m_commandMap.TryGetValue(message, out commandType)) {
            return;
        }
        ICommand command = (ICommand)Activator.CreateInstance(commandType);
        command.Execute(new Message(message, body));
    }

    GameObject AppGameManager {
        get {
            if (m_GameManager == null) {
                m_GameManager = new GameObject("AppManagers");
            }
            return m_GameManager;
        }
    }

    /// <summary>
    /// A manager already held under the name is given back; one destroyed with its scene is replaced.
    /// </summary>
    public T AddManager<T>(string typeName) where T : Component {
        Component manager;
        if (m_Managers.TryGetValue(typeName, out manager) && manager != null) {
            return (T)manager;
        }
        T c = AppGameManager.AddComponent<T>();
        m_Managers[typeName] = c;
        return c;
    }

    public T GetManager<T>(string typeName) where T : Component {
        Component manager;
        if (!m_Managers.TryGetValue(typeName, out manager)) {
            return null;
        }
        return (T)manager;
    }
}
