#!/bin/sh
# A stand-in for Apache Ant's Windows launcher, ant.bat, which the add-in starts:
# it hands its arguments on to Debian's ant.
exec ant "$@"
