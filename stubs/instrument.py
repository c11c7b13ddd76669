#!/usr/bin/python3
"""Stand-in for the instrument (a device, not rebuilt here): the SCPI socket on port 5025 and,
through pyftpdlib, the FTP server on port 21 that the firmware files are sent to, on 127.0.0.1 only.
The FTP root folder is the instrument's internal drive; its folder USB is the USB drive.
It answers from its own state and from the files it was sent.
Run it with Debian's python3 and python3-pyftpdlib, as root for port 21:
    /usr/bin/python3 stubs/instrument.py --root DIR [options]"""
import argparse
import logging
import os
import socketserver
import threading

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

HOST = '127.0.0.1'
USB_DRIVE = 'hard disk'
PHASES = ['ERASING', 'WRITING', 'VERIFYING']

parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
parser.add_argument('--root', required=True, help='folder that serves as the internal drive')
parser.add_argument('--model', default='ABC100A')
parser.add_argument('--version', default='2.00', help='firmware version that *IDN? reports')
parser.add_argument('--update-version', default='2.0', help='answer to DIAG:UPDate:VERSion?')
parser.add_argument('--cal-secure', type=int, default=0, help='answer to CAL:SEC:STATE?')
parser.add_argument('--drive', default='Flash', help='name of the internal drive')
parser.add_argument('--internal-free', type=int, default=100000000, help='free bytes on the internal drive')
parser.add_argument('--usb-free', type=int, default=100000000, help='free bytes on the USB drive')
parser.add_argument('--build-date', default='Jun 15 2009', help='build date that DIAG:PEEK? 12,0 reports')
parser.add_argument('--updating', action='store_true', help='an update already runs')
parser.add_argument('--step', type=int, default=50, help='percent that the progress moves on at each poll')
parser.add_argument('--fail-update', action='store_true', help='the update fails: progress answers ERROR')
args = parser.parse_args()

state = {'running': args.updating, 'progress': None}
lock = threading.Lock()


def matches(pattern, header):
    """SCPI header match: each part in its short form (the capitals) or its long form, in any case."""
    wanted = pattern.split(':')
    given = header.upper().split(':')
    return len(wanted) == len(given) and all(
        g in (w.upper(), ''.join(c for c in w if not c.islower())) for w, g in zip(wanted, given))


def find_file(folder, name):
    """The file of that name in the folder, regardless of case, or None."""
    for entry in os.listdir(folder):
        if entry.lower() == name.lower() and os.path.isfile(os.path.join(folder, entry)):
            return os.path.join(folder, entry)
    return None


def drive_folder(drive):
    return os.path.join(args.root, 'USB') if drive.lower() == USB_DRIVE else args.root


def fitting_upd():
    """True when a .upd on the internal drive has a header that names this model."""
    for entry in os.listdir(args.root):
        if entry.lower().endswith('.upd'):
            with open(os.path.join(args.root, entry), 'rb') as upd:
                header = upd.readline().decode('ascii', 'replace')
            if ',' in header and args.model in header.split(',')[0].split():
                return True
    return False


def start_update():
    state['progress'] = None if args.fail_update else (0, 0)


def end_update():
    state['running'] = False
    state['progress'] = None


def next_progress():
    """ERASING, WRITING, VERIFYING with a percentage that moves on at each poll, then DONE."""
    if state['progress'] is None:
        return 'ERROR,0'
    phase, percent = state['progress']
    if phase == len(PHASES):
        return 'DONE,100'
    state['progress'] = (phase, min(percent + args.step, 100)) if percent < 100 else (phase + 1, 0)
    return '%s,%d' % (PHASES[phase], percent)


def answer(line):
    """The reply to one command line, or None for a command that has none."""
    header, _, params = line.strip().partition(' ')
    params = params.strip()
    if matches('*IDN?', header):
        return 'Maker,%s,MY00000001,%s-1.0-1.0' % (args.model, args.version)
    if matches('DIAGnostic:UPDate:VERSion?', header):
        return args.update_version
    if matches('CALibration:SECure:STATe?', header):
        return str(args.cal_secure)
    if matches('DIAGnostic:UPDate:STARt?', header) or matches('DIAGnostic:PEEK?', header) and params == '45,1,5':
        if state['running']:
            return '0'
        state['running'] = True
        return '1'
    if matches('DIAGnostic:PEEK?', header) and params == '12,0':
        return '"Build [%s]"' % args.build_date
    if matches('DIAGnostic:PEEK?', header):
        end_update()
        return '1'
    if matches('DIAGnostic:UPDate:DIRectory?', header):
        return '\\%s\\' % args.drive
    if matches('DIAGnostic:UPDate:FSPace?', header):
        return str(args.usb_free if params.strip('"').lower() == USB_DRIVE else args.internal_free)
    if matches('DIAGnostic:UPDate:NKBIN', header):
        drive, _, name = params.strip('"').lstrip('\\').partition('\\')
        state['nkbin'] = find_file(drive_folder(drive), name)
        if state['nkbin']:
            start_update()
        return None
    if matches('DIAGnostic:UPDate:FIRMware:ERRor?', header):
        return '0,"No error"' if state.get('nkbin') else '-256,"File name not found"'
    if matches('DIAGnostic:UPDate:FIRMware?', header):
        if not fitting_upd():
            return '1,"No firmware file for this instrument"'
        start_update()
        return '0,"No error"'
    if matches('DIAGnostic:UPDate:FIRMware:PROGress?', header):
        return next_progress()
    if matches('DIAGnostic:UPDate:REBoot', header) or matches('DIAGnostic:REBoot', header) \
            or matches('DIAGnostic:UPDate:STOP', header):
        end_update()
        return None
    return None


class ScpiHandler(socketserver.StreamRequestHandler):
    def handle(self):
        for raw in self.rfile:
            with lock:
                reply = answer(raw.decode('ascii', 'replace'))
            if reply is not None:
                self.wfile.write((reply + '\n').encode('ascii'))


def main():
    logging.basicConfig(level=logging.WARNING)
    os.makedirs(os.path.join(args.root, 'USB'), exist_ok=True)
    authorizer = DummyAuthorizer()
    authorizer.add_anonymous(args.root, perm='elradfmw')
    FTPHandler.authorizer = authorizer
    ftp = FTPServer((HOST, 21), FTPHandler)
    threading.Thread(target=ftp.serve_forever, daemon=True).start()
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    scpi = socketserver.ThreadingTCPServer((HOST, 5025), ScpiHandler)
    scpi.daemon_threads = True
    print('instrument ready', flush=True)
    scpi.serve_forever()


if __name__ == '__main__':
    main()
