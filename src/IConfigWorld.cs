/*
 * A world's configuration, holding its level array and its unlock settings, exposed through
 * IDisposable.
 */
using System;

public interface IConfigWorld : IDisposable
{

    int uId { get; }

    IConfigLevel[] Levels { get; }

    int unlockStar { get; }

    bool needUnlock { get; }

    string worldName { get; }
}
